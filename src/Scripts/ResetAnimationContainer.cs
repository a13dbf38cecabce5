/*
 * Returns every letter under this object to normal play. Each letter's original parent goes back
 * under the world's spawn parent, its fixed state is restored and its animation flags are cleared.
 * The letter is then reset as active. Start must run first, because assetsScript comes from the
 * parent.
 */
using UnityEngine;

public class ResetAnimationContainer : MonoBehaviour 
{
	private Transform myTransform;
	private Assets assetsScript;
	
	private void Start()
	{
		myTransform = transform;
		assetsScript = myTransform.parent.GetComponent<Assets>();
	}
	
	private void ResetLetters()
	{
		foreach(LetterBehaviour letterBehaviour in GetComponentsInChildren<LetterBehaviour>())
		{
			letterBehaviour.originalParent.parent = assetsScript.world.GetComponent<World>().spawnParent;
			
			// Only letters described as "absolute_fixed" stay fixed.
			if(letterBehaviour.letterScript.specialDescription != "absolute_fixed")
				letterBehaviour.absoluteFixed = false;
			else
				letterBehaviour.absoluteFixed = true;

			letterBehaviour.letterIsInAnimationContainer = false;		
			letterBehaviour.ignoreAllUpdates = false;
			letterBehaviour.forceKinematic = false;
			assetsScript.wordCraftScript.ResetLetter(letterBehaviour.letterScript, "activate");
		}
	}
}
