/*
 * Fades every AudioSource under this object from its current volume to a chosen preset over
 * fadeSeconds. A new ChangeVolume call cancels any running fade, and the new fade starts from the
 * volumes reached so far.
 */
using System.Collections;
using UnityEngine;

// Volume presets of an ambient audio object: ChangeVolume fades all its AudioSources to volumes[index].
public class AudioVolumes : MonoBehaviour
{
	public float[] volumes;
	public float fadeSeconds = 1f;

	public void ChangeVolume(int index)
	{
		StopAllCoroutines();
		StartCoroutine(FadeTo(volumes[index]));
	}

	IEnumerator FadeTo(float volume)
	{
		AudioSource[] sources = GetComponentsInChildren<AudioSource>();
		// Start volumes are read when the fade begins, so an interrupted fade continues smoothly
		// from wherever it stopped.
		float[] startVolumes = new float[sources.Length];
		for (int i = 0; i < sources.Length; i++)
		{
			startVolumes[i] = sources[i].volume;
		}
		for (float t = 0; t < 1; )
		{
			t = Mathf.Clamp01(t + Time.deltaTime / fadeSeconds);
			for (int i = 0; i < sources.Length; i++)
			{
				sources[i].volume = Mathf.Lerp(startVolumes[i], volume, t);
			}
			yield return null;
		}
	}
}
