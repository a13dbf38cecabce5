using UnityEngine;

// Player input inside a cinematic (the leap of faith): once inputs and jump are enabled,
// the jump key makes the cinematic hero jump.
public class CinematicInputs : MonoBehaviour {

	public bool enableInputs;
	public bool enableJump;

	public Animator cinematicAnimator;

	void Update() {
		if (enableInputs && enableJump && MyInput.JumpKeyDown()) {
			// Cleared before the trigger so one key press fires "jump" only once per enabling.
			enableInputs = false;
			cinematicAnimator.SetTrigger("jump");
		}
	}
}
