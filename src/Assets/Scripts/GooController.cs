using UnityEngine;
using System.Collections;

/// <summary>
/// The goo of a letter (child of the master letter), used by the easter egg word "goo": strands from this letter's
/// anchor points to the next letter's, and the letter's rotation fixed while it is part of the goo.
/// </summary>
public class GooController : MonoBehaviour
{
	public Transform[] targets = new Transform[0];
	public LineRenderer[] goos = new LineRenderer[0];

	Transform[] goosTargets;
	bool gooified;
	LetterBehaviour letterBehaviour;

	void Awake()
	{
		letterBehaviour = GetComponentInParent<LetterBehaviour>();
	}

	public Transform[] GetThisTargets()
	{
		return targets;
	}

	public void SetGoosTargets(Transform[] nextTargets)
	{
		goosTargets = nextTargets;
	}

	public IEnumerator GooifyInSeconds(float seconds, bool condition)
	{
		yield return new WaitForSeconds(seconds);
		Gooify(condition);
	}

	public void Gooify(bool condition)
	{
		gooified = condition && goosTargets != null;
		foreach (LineRenderer goo in goos)
		{
			goo.enabled = gooified;
		}
	}

	public void FixRotation(bool condition)
	{
		letterBehaviour.letterIsPartOfGoo = condition;
		letterBehaviour.thisRigisbody2D.fixedAngle = condition;
	}

	void LateUpdate()
	{
		if (gooified)
		{
			for (int i = 0; i < goos.Length; i++)
			{
				goos[i].SetPosition(0, targets[i].position);
				goos[i].SetPosition(1, goosTargets[i].position);
			}
		}
	}
}
