using UnityEngine;

// The Doom monster asset, configured by DoomConfiguration and activated by an ActivationTrigger.
public class DoomMonster : MonoBehaviour {

	public int doomIndex;
	public bool knockoutHero;
	public bool walkAfterLanding;
	public float heroKnockoutReactionTime;

	[HideInInspector]
	public Animator animator;
	[HideInInspector]
	public AudioVolumes doomAmbientAudio;

	/// <summary>
	/// The Animator may sit on any child. Activate uses it, so no activation can come before Awake.
	/// </summary>
	void Awake() {
		animator = GetComponentInChildren<Animator>();
	}

	public void GetTriggerObject(string tag) {
	}

	void Activate() {
		animator.SetTrigger("activate");
	}
}
