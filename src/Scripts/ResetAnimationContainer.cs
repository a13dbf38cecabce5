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
		foreach(LetterBehaviour letterScript in GetComponentsInChildren<LetterBehaviour>())
		{
			letterScript.originalParent.parent = assetsScript.world.GetComponent<World>().spawnParent;
			
			if(letterScript.letterScript.specialDescription != "absolute_fixed")
				letterScript.absoluteFixed = false;
			else
				letterScript.absoluteFixed = true;

			letterScript.letterIsInAnimationContainer = false;		
			letterScript.ignoreAllUpdates = false;
			letterScript.forceKinematic = false;
			assetsScript.wordCraftScript.ResetLetter(letterScript.letterScript, "activate");
		}
	}
}
