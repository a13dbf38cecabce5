/*
 * Links a letter's trigger object to its master letter and offers the trigger boxes as word
 * bounds. MyStart finds the master through the parent's LetterChilds, caches the master's
 * LetterBehaviour and Animator, makes sure a LetterEasterEgg exists and finds WordCraft on the
 * object tagged "world". LateUpdate then keeps this object on the master's position. Membership in
 * word crafting is the static WordCraft.segmentLetters list, changed here through AddLetterToWC
 * and RemoveLetterFromWC.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The word crafting side of a letter, on the "02_letterTrigger" child of a letter prefab
/// (a sibling of the "01_letter" master that carries LetterBehaviour). Its BoxCollider2D triggers
/// are the bounds WordCraft reads words from; it follows the master letter.
/// Indexes are -1 for none.
/// </summary>
public class Letter : MonoBehaviour
{
	public string thisLetter;
	public string specialDescription;
	public bool activationRequired;
	public bool letterActive = true;
	public bool addLetterToWc = true;
	public bool fixedLetter;

	/// <summary>
	/// Slots this letter holds in WordCraft's lists; ResetWcIndexes sets most of them back to -1.
	/// </summary>
	[HideInInspector] public int horizontalListIndex = -1;
	[HideInInspector] public int horizontalWCIndex = -1;
	[HideInInspector] public int horizontalWCToFarIndex = -1;
	[HideInInspector] public int justWordsHorizontalIndex = -1;
	[HideInInspector] public int easterEggIndex = -1;
	[HideInInspector] public int goldenIndex = -1;
	[HideInInspector] public int goldenSonarIndex = -1;
	[HideInInspector] public int whiteBubbleIndex = -1;
	[HideInInspector] public int whiteSonarIndex = -1;
	[HideInInspector] public Transform goldenSonar;
	[HideInInspector] public Transform whiteBubbleSonar;
	[HideInInspector] public WordCraft wordcraftScript;

	[HideInInspector] public Transform thisTransform;
	[HideInInspector] public Transform masterTransform;
	[HideInInspector] public LetterBehaviour letterBehaviour;
	[HideInInspector] public Animator animator;
	[HideInInspector] public LetterEasterEgg myEasterEgg;
	[HideInInspector] public BoxCollider2D[] wcTriggers;
	[HideInInspector] public Vector2[] triggersHalfSize;
	[HideInInspector] public float resizedTriggerWidth;
	[HideInInspector] public float halftriggerIncrement;

	void Start()
	{
		// Other code may call MyStart before Start does; a set thisTransform shows it already ran,
		// so setup is not repeated.
		if (thisTransform == null)
		{
			MyStart();
		}
	}

	public void MyStart()
	{
		thisTransform = transform;
		// The parent must carry LetterChilds, whose masterLetter is the object this one follows.
		masterTransform = thisTransform.parent.GetComponent<LetterChilds>().masterLetter;
		letterBehaviour = masterTransform.GetComponent<LetterBehaviour>();
		animator = masterTransform.GetComponent<Animator>();
		myEasterEgg = GetComponent<LetterEasterEgg>();
		if (myEasterEgg == null)
		{
			myEasterEgg = gameObject.AddComponent<LetterEasterEgg>();
		}
		wordcraftScript = GameObject.FindGameObjectWithTag("world").GetComponent<WordCraft>();

		wcTriggers = GetComponents<BoxCollider2D>();
		triggersHalfSize = new Vector2[wcTriggers.Length];
		for (int i = 0; i < wcTriggers.Length; i++)
		{
			// Half sizes are kept in local units, e.g. a size of (1, 2) is stored as (0.5, 1).
			triggersHalfSize[i] = wcTriggers[i].size / 2f;
		}
		// Needs at least one BoxCollider2D on this object; the first one's width is the starting
		// resized width.
		resizedTriggerWidth = wcTriggers[0].size.x;
		halftriggerIncrement = WordCraft.letterWcTriggerSizeDiferenceHalfDistance;
		// Snapped here once so the trigger bounds are right before the first LateUpdate.
		thisTransform.position = masterTransform.position;
	}

	void LateUpdate()
	{
		// Once the master letter is destroyed, this object stays where it was.
		if (masterTransform)
		{
			thisTransform.position = masterTransform.position;
		}
	}

	public float TriggerBound(int triggerIndex, string letterBound)
	{
		Bounds bounds = wcTriggers[triggerIndex].bounds;
		switch (letterBound)
		{
		case "top":
			return bounds.max.y;
		case "bottom":
			return bounds.min.y;
		case "left":
			return bounds.min.x;
		// Any other name, "right" included, gives the right edge.
		default:
			return bounds.max.x;
		}
	}

	public void AddLetterToWC()
	{
		// a destroyed letter does not join again (a failed lie puts all its letters back)
		if (thisTransform && !WordCraft.segmentLetters.Contains(thisTransform))
		{
			WordCraft.segmentLetters.Add(thisTransform);
		}
	}

	public void RemoveLetterFromWC()
	{
		// Removing a letter that is not in the list does nothing.
		WordCraft.segmentLetters.Remove(thisTransform);
	}

	public void RemoveFromWCForEver()
	{
		// Trigger sets this flag back to true when the hero enters it.
		addLetterToWc = false;
		RemoveLetterFromWC();
	}

	public void ResetWcIndexes()
	{
		horizontalListIndex = -1;
		horizontalWCIndex = -1;
		horizontalWCToFarIndex = -1;
		justWordsHorizontalIndex = -1;
		easterEggIndex = -1;
		goldenIndex = -1;
		whiteBubbleIndex = -1;
	}

	public void LightLetter(float waitTime, string stateName, float colorIndex)
	{
		StartCoroutine(LightLetterIn(waitTime, stateName, colorIndex));
	}

	IEnumerator LightLetterIn(float waitTime, string stateName, float colorIndex)
	{
		// If the animator is gone after the wait, nothing is set.
		yield return new WaitForSeconds(waitTime);
		if (animator)
		{
			animator.SetFloat("wc_color_index", colorIndex); // 0 normal, 0.5 monster, 1 golden
			animator.SetBool(stateName, true);
		}
	}
}
