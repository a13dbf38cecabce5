using UnityEngine;

/// <summary>
/// On the root of a letter prefab: its "01_letter" master child (LetterBehaviour) and its "02_letterTrigger" child (Letter).
/// </summary>
public class LetterChilds : MonoBehaviour
{
	/// <summary>
	/// Must be set: Menu.DestroyCacheLetters removes triggerLetter from WordCraft.segmentLetters.
	/// </summary>
	public Transform masterLetter;
	public Transform triggerLetter;
}
