/*
 * Activates a group of spawned objects as soon as it starts, rather than on player contact. It
 * forces multipleConfiguration, so the base lookup collects objectsCount objects. Each object's
 * child animator then gets the "activate" trigger after its own delay and its own speed. Any
 * object past the end of activationOffsets gets no trigger, and any past the end of animatorSpeeds
 * keeps its speed.
 */
using UnityEngine;
using System.Collections;

public class ActivationTrigger_Multiple_Generic: ActivationTrigger{

	public float[] activationOffsets;
	public float[] animatorSpeeds;

	void Start () 
	{	
		multipleConfiguration = true;
		
		ActivationTriggerStart (false);

		Activate ();
	}

	IEnumerator ActivateAssetInSeconds (float seconds, Animator assetAnimator)
	{
		yield return new WaitForSeconds (seconds);
		assetAnimator.SetTrigger ("activate");
	}

	public override void Activate()
	{
		tag = "Untagged";

		for (int i = 0; i < objectsCount; i++) {

			Animator _assetAnimator = activationObjects[i].GetComponentInChildren<Animator>();

			if( i < activationOffsets.Length ){
				// The upper bound is the value itself, so this only raises negative delays to
				// zero, for example -1.5 becomes 0.
				activationOffsets[i] = Mathf.Clamp(activationOffsets[i], 0.0f, activationOffsets[i]);
				StartCoroutine(ActivateAssetInSeconds( activationOffsets[i], _assetAnimator ));
			}

			if( i < animatorSpeeds.Length ){
				_assetAnimator.speed = animatorSpeeds[i];
			}
		}

		if( replaceInactiveTrigger ){
			worldScript.spawnPrefabs[spawnArrayIndex] = avtiveActivationTrigger;
		}
		
		triggerActivated = true;
	}

}
