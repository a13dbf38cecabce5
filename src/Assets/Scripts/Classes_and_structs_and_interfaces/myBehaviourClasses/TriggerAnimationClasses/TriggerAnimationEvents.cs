/*
 * At Start, turns each entry of objectIndexes into an Animator, taken from the asset World returns
 * for that index, and animation events then set a trigger or a bool on it by index.
 */
using UnityEngine;

/// <summary>
/// Trigger animation events. Used to trigger animations via animation events.
/// </summary>
public class TriggerAnimationEvents : MonoBehaviour 
{
	public int[] objectIndexes;
	public string[] triggerNames;
	public Animator[] assetAnimators;
	
	// Use this for initialization
	void Start () 
	{
		GetAnimators();
	}
	
	void GetAnimators()
	{
		if (enabled)
		{
			World world = GameObject.FindObjectOfType<World>();
			assetAnimators = new Animator[objectIndexes.Length];
			for (int i = 0; i < assetAnimators.Length; i ++)
			{
				assetAnimators[i] = world.GetAssetFromActualTrigger(objectIndexes[i]).GetComponentInChildren<Animator>();
			}
		}
	}
	
	void TriggerAnimation_AnimationIndex(int animationIndex)
	{
		// Entry i of triggerNames names the parameter for the animator resolved from
		// objectIndexes[i].
		assetAnimators[animationIndex].SetTrigger(triggerNames[animationIndex]);
	}
	
	void SetAnimationBoolTrue_AnimationIndex(int animationIndex)
	{
		assetAnimators[animationIndex].SetBool(triggerNames[animationIndex], true);
	}
	
}
