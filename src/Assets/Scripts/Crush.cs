/*
 * After Activate, waits activationDelay seconds, then fires the child Animator's "activate"
 * trigger.
 */
using UnityEngine;
using System.Collections;

// Crusher asset, configured and activated by an ActivationTrigger.
public class Crush : MonoBehaviour {

	[HideInInspector]
	public Animator animator;
	public float activationDelay;

	void Awake() {
		// Fetched in Awake because CrushConfiguration sets animator.speed through this field.
		animator = GetComponentInChildren<Animator>();
	}

	void Activate() {
		StartCoroutine(ActivateInSeconds(activationDelay));
	}

	IEnumerator ActivateInSeconds(float seconds) {
		yield return new WaitForSeconds(seconds);
		animator.SetTrigger("activate");
	}
}
