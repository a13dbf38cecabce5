using UnityEngine;

/// <summary>
/// A word craft sonar (golden light, white bubble or the asset sonar): it stays on the centre of the word it was passed.
/// </summary>
public class Sonar : MonoBehaviour
{
	/// <summary>
	/// -1 means no word; while it holds, Update leaves the sonar where it is.
	/// </summary>
	int hWcI = -1;
	Transform thisTransform;

	void Awake()
	{
		thisTransform = transform;
	}

	public void PassHWcI(int horizontalWordIndex)
	{
		hWcI = horizontalWordIndex;
	}

	public void ResetHWcI()
	{
		hWcI = -1;
	}

	void Update()
	{
		// The count check skips an index left from a scan that had more words than the current
		// one.
		if (hWcI != -1 && hWcI < WordCraft.horizontalWordsLetters.Count)
		{
			Vector3 wordCenter = WordCraft.WordCenter(hWcI);
			if (thisTransform.position != wordCenter)
			{
				thisTransform.position = wordCenter;
			}
		}
	}
}
