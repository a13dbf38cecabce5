using System.Collections;
using UnityEngine;

// An object's own sound bank: its AudioSources, and clips with their volumes. The string forms are for animation
// events, which pass one argument: "source-clip" and "source-startClip-endClip".
public class Audio : MonoBehaviour
{
	public AudioSource[] audioSources;
	public AudioClip[] audioClips;
	public float[] volumes;

	int musicSourceIndex;

	void Awake()
	{
		if (audioSources == null || audioSources.Length == 0)
		{
			audioSources = GetComponents<AudioSource>();
		}
	}

	public void PlayAudio_Source_Audio(string sourceAndClip)
	{
		string[] indexes = sourceAndClip.Split('-');
		Play(int.Parse(indexes[0]), int.Parse(indexes[1]));
	}

	// A random clip from startClip to endClip, both included.
	public void RandomizeAudio_Source_startIndex_endIndex(string sourceStartEnd)
	{
		string[] indexes = sourceStartEnd.Split('-');
		Play(int.Parse(indexes[0]), Random.Range(int.Parse(indexes[1]), int.Parse(indexes[2]) + 1));
	}

	public void StopSound_AudioSource(int sourceIndex)
	{
		audioSources[sourceIndex].Stop();
	}

	// Plays only when the source is not already playing.
	public void PlayWithNoInterruption(int sourceIndex, int clipIndex)
	{
		if (!audioSources[sourceIndex].isPlaying)
		{
			Play(sourceIndex, clipIndex);
		}
	}

	// The playing source fades out while the next source fades the clip in, over the given seconds.
	public void CrossFadeMusicClips(int clipIndex, float seconds)
	{
		StopAllCoroutines();
		StartCoroutine(CrossFade(clipIndex, seconds));
	}

	void Play(int sourceIndex, int clipIndex)
	{
		audioSources[sourceIndex].clip = audioClips[clipIndex];
		audioSources[sourceIndex].volume = volumes[clipIndex];
		audioSources[sourceIndex].Play();
	}

	IEnumerator CrossFade(int clipIndex, float seconds)
	{
		AudioSource fadingOut = audioSources[musicSourceIndex];
		musicSourceIndex = (musicSourceIndex + 1) % audioSources.Length;
		AudioSource fadingIn = audioSources[musicSourceIndex];
		float startVolume = fadingOut.volume;
		fadingIn.clip = audioClips[clipIndex];
		fadingIn.loop = fadingOut.loop;
		fadingIn.volume = 0;
		fadingIn.Play();
		for (float t = 0; t < 1; )
		{
			t = Mathf.Clamp01(t + Time.deltaTime / seconds);
			fadingOut.volume = startVolume * (1 - t);
			fadingIn.volume = volumes[clipIndex] * t;
			yield return null;
		}
		if (fadingOut != fadingIn)
		{
			fadingOut.Stop();
		}
	}
}
