/*
 * Turns an integer event argument into a bool, only 1 meaning true, and stops the scene's
 * UseMachine.
 */
using UnityEngine;

public class PlatformEvents : MonoBehaviour {

	private UseMachine myUseMachine;

	void Start () {
		myUseMachine = FindObjectOfType<UseMachine>();
	}

	void StopUseMachine_BitCondition (int bitCondition) {
		myUseMachine.StopMachine(bitCondition == 1 ? true : false);
	}
}
