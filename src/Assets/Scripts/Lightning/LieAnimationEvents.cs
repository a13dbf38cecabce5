/*
 * Clears the bounce flags on the parent's Lie component, which Start caches and which the parent
 * must have.
 */
using UnityEngine;

public class LieAnimationEvents : MonoBehaviour {
	Lie lieScript;

    // Use this for initialization
    void Start () {
		lieScript = transform.parent.GetComponent<Lie> ();
	}
	
	void BounceEnded(){
		lieScript.bounce = false;
	}
	void BouncingInTheAirEnded(){
		lieScript.bouncingInTheAir = false;
	}
}
