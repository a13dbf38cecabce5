/*
 * Starts a cinematic by finding the given object's animator, setting its cinematic_index
 * parameter, then firing its activate trigger.
 */
using UnityEngine;

public class HeroCinematics : MonoBehaviour {

	Animator myAnimator;

	public int cinematicIndex = 0;

	public void Activate (Transform activationObject) {

		myClasses.AnimationManager.GetMainAnimator(activationObject, ref myAnimator);

		myAnimator.SetInteger("cinematic_index", cinematicIndex);
		
		myAnimator.SetTrigger("activate");
	}

}
