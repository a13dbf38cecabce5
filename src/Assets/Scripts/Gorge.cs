using UnityEngine;

// Gorge asset, configured and activated by an ActivationTrigger.
public class Gorge : MonoBehaviour {

	[HideInInspector]
	public Animator animator;

	void Awake() {
		animator = GetComponentInChildren<Animator>();
	}

	void Activate() {
		animator.SetTrigger("activate");
	}
}
