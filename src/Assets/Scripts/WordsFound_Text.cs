/*
 * Shows a found word in a child Text: it places the text at a start position and fires the
 * "found_word" animator trigger. After that, SetLerp can slide the text to a new position. Update
 * advances the slide over 0.25 seconds. A lerpIndex of 1 means no slide is running, and SetLerp
 * does nothing until ShowWord has been called once.
 */
using UnityEngine;
using UnityEngine.UI;

public class WordsFound_Text : MonoBehaviour
{
	Animator thisAnimator;
	Transform thisTransform;
	Text myText;
	
	void Start ()
	{
		thisAnimator = GetComponent <Animator>();
		thisTransform = transform;
		myText = GetComponentInChildren <Text>();
		
		startLerpPosition = Vector3.zero;
		endLerpPosition = Vector3.zero;
		
		lerpIndex = 1.0f;
		
		showingWord = false;
	}

	void Update ()
	{
		LerpText ();
	}
	
	Vector3 startLerpPosition, endLerpPosition;
	float lerpIndex;
	bool showingWord;
	
	void LerpText ()
	{
		if (lerpIndex != 1.0f) {
			
			// Adds four times the frame time, for example about 0.067 per frame at 60 fps; the
			// clamp lands exactly on 1.0, so the check above stops the slide.
			lerpIndex = Mathf.Clamp (lerpIndex + (Time.deltaTime * 4.0f), 0.0f, 1.0f);
			
			thisTransform.position = Vector3.Lerp (startLerpPosition, endLerpPosition, lerpIndex);
		}
	}
	
	public void SetLerp (Vector3 lerpPosition)
	{
		if (showingWord) {
			
			// Starts from the current position, so calling SetLerp mid-slide continues from where
			// the text is.
			startLerpPosition = thisTransform.position;
			endLerpPosition = lerpPosition;
			
			lerpIndex = 0.0f;
		}
	}
	
	public void ShowWord (string newWord, Vector3 startPosition)
	{
		ShowingWord_BitCondition (1); 
		
		myText.text = newWord;
		thisTransform.position = startPosition;
		
		thisAnimator.SetTrigger ("found_word");
	}
	
	void ShowingWord_BitCondition (int bitCondition)
	{
		// A value of 1 sets the flag, and any other value clears it.
		showingWord = 1 == bitCondition ? true : false;
	}
}
