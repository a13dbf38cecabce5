using UnityEngine;

// Sits on an ActivationTrigger and sets up the Crush it activates.
public class CrushConfiguration : MonoBehaviour {

	public float activationDelay;
	public float animatorSpeed = 1f;

	public void ConfigureCrush(Crush crushScript) {
		crushScript.activationDelay = activationDelay;
		crushScript.animator.speed = animatorSpeed;
	}
}
