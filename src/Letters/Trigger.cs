using UnityEngine;

/// <summary>
/// A trap trigger (tagged "trap_trigger"): when the hero enters it, its objects drop and its letters join word crafting.
/// LetterBehaviour re-wires a respawned falling "s" into slot 0 of both arrays.
/// </summary>
public class Trigger : MonoBehaviour
{
	public GameObject[] triggerObjects = new GameObject[0];
	public Letter[] wordCraftLetters = new Letter[0];

	/// <summary>
	/// Only the "Player" tag fires this. Null slots and objects without a Rigidbody2D are skipped,
	/// so the arrays may hold empty entries.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag("Player"))
		{
			foreach (GameObject triggerObject in triggerObjects)
			{
				if (triggerObject && triggerObject.GetComponent<Rigidbody2D>())
				{
					triggerObject.GetComponent<Rigidbody2D>().isKinematic = false;
				}
			}
			foreach (Letter letter in wordCraftLetters)
			{
				if (letter)
				{
					letter.addLetterToWc = true;
				}
			}
		}
	}
}
