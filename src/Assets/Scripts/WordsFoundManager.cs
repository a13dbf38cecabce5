/*
 * Shows found words in a rotating set of child text objects. Each new word plays a sound and
 * appears at the start point. The earlier words slide upward by 0.5 per step, and the index wraps
 * around the set. The state is static, so ShowNewWord works only after Start has filled it.
 */
using UnityEngine;

public class WordsFoundManager : MonoBehaviour
{
	static WordsFound_Text [] wordsFoundTexts;
	static int textIndex;
	
	public Transform startPosition;
	static Vector3 startPoint;
	
	static float textVerticalDistance;

	static Audio audioScript;
	
	void Start ()
	{
		wordsFoundTexts = GetComponentsInChildren <WordsFound_Text> ();
		audioScript = GetComponent <Audio>();

		textIndex = 0;
		
		startPoint = startPosition.position;

		if (AspectUtility.IsAspect_16_10 ()) {
			
			// On 16:10 screens the start point moves right by an offset derived from screen size
			// and world height, divided by 30.
			float aspect = ((Screen.width - ((float)Screen.width * (float)Screen.height / (float)AspectUtility.WorldHeight))/2.0f);
			
			startPoint.x += ((aspect) / 30.0f);
		}
		
		textVerticalDistance = 0.5f;
	}
	
	static void LerpPreviousWords ()
	{
		for (int i = 1; i < wordsFoundTexts.Length; i++)
		{
			int lerpTextIndex = textIndex - i;
			
			// A negative index wraps, e.g. with 5 texts, textIndex 1 and i 3 gives -2, then 3.
			if (lerpTextIndex < 0)
				lerpTextIndex = wordsFoundTexts.Length + lerpTextIndex;
			
			wordsFoundTexts[lerpTextIndex].SetLerp (new Vector3 (startPoint.x, startPoint.y + (textVerticalDistance * i), startPoint.z));
		}
	}
	
	public static void ShowNewWord (string newWord)
	{
        audioScript.PlayWithNoInterruption(0, 0);
		wordsFoundTexts[textIndex].ShowWord (newWord.ToUpper(), startPoint);
		LerpPreviousWords();
		
		textIndex = (textIndex + 1) % wordsFoundTexts.Length;
	}
}
