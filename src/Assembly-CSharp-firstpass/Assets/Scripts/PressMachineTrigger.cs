/*
 * Relays animator events for one door to the shared animator and PressMachine. With a two-letter
 * name, door 1 is shown and door 2 gets weight 0.
 */
using UnityEngine;

public class PressMachineTrigger : MonoBehaviour {
	public Animator animator;
	public PressMachine pressMachine;

	public int doorIndex;

	/*
	 * Animator Events
	 */
	 
	void ResetOpenCloseBools () {
		
		animator.SetBool("open_close", false);
		
	}
	
	void ChangeDoorLetters () {
		
		if (doorIndex < pressMachine.inputName.Length) {
			animator.SetLayerWeight(doorIndex, 1f);
			pressMachine.GetPressLetter(doorIndex);
		} else {
			animator.SetLayerWeight(doorIndex, 0f);
		}
	}
}
