using UnityEngine;

// Propaganda loudspeaker: its music blasts the hero back when an ActivationTrigger starts it.
public class Propaganda : MonoBehaviour {

	private Animator animator;

	void Awake() {
		animator = GetComponentInChildren<Animator>();
	}

	public void PlayPropagandaMusic() {
		GetComponent<AudioSource>().Play();
	}

	void Activate() {
		animator.SetTrigger("activate");
	}
}
