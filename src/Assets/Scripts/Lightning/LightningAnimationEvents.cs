/*
 * Passes a ResetHeavyScript call on to ResetHeavy of the assigned heavyScript.
 */
using UnityEngine;

public class LightningAnimationEvents : MonoBehaviour {

	public Heavy heavyScript;

	void ResetHeavyScript(){
		heavyScript.ResetHeavy ();
	}

	void ResetHeavyLights(){
	}
}
