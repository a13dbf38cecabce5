using UnityEngine;

// The scrambler's copy of a letter (the display's letters too): moves from startPosition to endPosition
// once lerpingLetter is set. With pseudoRotationScale it grows or shrinks on the way to scaleMagnitudeIndex
// times its size, as if the swapped letters turned around each other. Update moves it in game time;
// while the game is paused the scrambler calls MyStart once and then LerpLetters with its own time step.
public class WsLetter : MonoBehaviour
{
	public Vector3 startPosition;
	public Vector3 endPosition;
	public bool lerpingLetter;
	public bool pseudoRotationScale;
	public float scaleMagnitudeIndex = 1f;
	float lerpSpeed = 8f;
	float lerpIndex;
	Vector3 lerpStartPosition;
	Vector3 normalScale;
	Transform thisTransform;

	void Start()
	{
		MyStart();
	}

	public void MyStart()
	{
		// LerpLetters writes through thisTransform, so MyStart must run before it; normalScale is
		// the size the letter returns to.
		thisTransform = transform;
		normalScale = thisTransform.localScale;
		lerpIndex = 0;
	}

	void Update()
	{
		LerpLetters(Time.deltaTime);
	}

	public void LerpLetters(float deltaTime)
	{
		if(!lerpingLetter)
		{
			return;
		}
		// A changed startPosition restarts the move from lerpIndex 0.
		if(lerpStartPosition != startPosition)
		{
			lerpStartPosition = startPosition;
			lerpIndex = 0;
		}
		// At lerpSpeed 8 a whole move takes 1/8 second of deltaTime.
		lerpIndex = Mathf.Clamp(lerpIndex + deltaTime * lerpSpeed, 0f, 1f);
		thisTransform.position = Vector3.Lerp(startPosition, endPosition, lerpIndex);
		if(pseudoRotationScale)
		{
			// Sin is 0 at both ends and 1 halfway: with scaleMagnitudeIndex 1.5 the letter is 1.5
			// times its size at lerpIndex 0.5.
			thisTransform.localScale = normalScale * Mathf.Lerp(1f, scaleMagnitudeIndex, Mathf.Sin(lerpIndex * Mathf.PI));
		}
		if(lerpIndex >= 1f)
		{
			if(pseudoRotationScale)
			{
				thisTransform.localScale = normalScale;
			}
			lerpingLetter = false;
			lerpIndex = 0;
		}
	}
}
