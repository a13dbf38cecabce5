using UnityEngine;

// Sits on an ActivationTrigger and sets up the Gorge it activates.
public class GorgeConfiguration : MonoBehaviour {

	public int animationIndex;

	public void ConfigureGorge(Gorge gorgeScript) {
		gorgeScript.animator.SetFloat("animation_index", animationIndex);
	}
}
