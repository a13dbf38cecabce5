// Stands in for the camera's image effects (Unity's standard image effects and the game's ports of them):
// plain scripts that keep the settings the game sets; nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class MotionBlur : MonoBehaviour
	{
		public float blurAmount = 0.8f;
	}

	public class VortexEffect : MonoBehaviour
	{
		public float angle = 50f;
	}

	public class NoiseEffect : MonoBehaviour
	{
	}
}

// Referred to without the ImageEffects namespace (HeroCinematicReactions.cs), so global.
public class Fisheye_C : MonoBehaviour
{
	public float strengthX = 0.05f;
	public float strengthY = 0.05f;
}

public class FastBloom_C : MonoBehaviour
{
	public float intensity = 0.75f;
}

public class MyBlur : MonoBehaviour
{
	public float blurSize;
}

// Receives MainCamera's "ActivateColorCorrection"/"DeactivateColorCorrection" messages (the past effect) on the camera.
public class ColorCorrection : MonoBehaviour
{
	void ActivateColorCorrection() { enabled = true; }
	void DeactivateColorCorrection() { enabled = false; }
}
