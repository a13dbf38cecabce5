using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A word craftable asset. WordCraft switches it on and off with the word that was crafted for it:
/// the asset's Animator bool named like the word follows the activation.
/// </summary>
public class Assets : MonoBehaviour
{
	public List<string> wordCraftWords = new List<string>();
	public Animator myAnimator;
	public bool keepActivated;

	[HideInInspector] public string activationWordCraft = string.Empty;
	[HideInInspector] public string usedWcWord = string.Empty;
	[HideInInspector] public int hWcI = -1;
	[HideInInspector] public Letter firstWCLetter;
	[HideInInspector] public int wordcraftedWordsCount = -1;
	[HideInInspector] public float distanceToWcWord;
	[HideInInspector] public Transform thisTransform;
	[HideInInspector] public GameObject world;
	[HideInInspector] public WordCraft wordCraftScript;

	void Awake()
	{
		thisTransform = transform;
		if (myAnimator == null)
		{
			myAnimator = GetComponent<Animator>();
		}
		// Needs an object tagged "world" that carries WordCraft; without one this Awake throws.
		world = GameObject.FindGameObjectWithTag("world");
		wordCraftScript = world.GetComponent<WordCraft>();
	}

	public void ActivateAsset(bool condition, string wordCraft, Transform centerLetter)
	{
		// With keepActivated, a request to switch off is ignored, so once the Animator bool is on
		// it stays on.
		if (!condition && keepActivated)
		{
			return;
		}
		// An empty word names no Animator parameter, so nothing is set.
		if (myAnimator && wordCraft != string.Empty)
		{
			myAnimator.SetBool(wordCraft, condition);
		}
	}
}
