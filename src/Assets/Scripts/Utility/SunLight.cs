using UnityEngine;

// On the level's sun Light: World scales its intensity with the brightness of the scene.
public class SunLight : MonoBehaviour
{
	static SunLight instance;

	Light sunLight;
	float baseIntensity;

	void Awake()
	{
		instance = this;
		sunLight = GetComponent<Light>();
		baseIntensity = sunLight.intensity;
	}

	public static void ChangeLightIntensity(float multiplier)
	{
		if (instance)
		{
			instance.sunLight.intensity = instance.baseIntensity * multiplier;
		}
	}
}
