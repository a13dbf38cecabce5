/*
 * Fades the music out over half of crossFadeTimeInSeconds, swaps in the chosen clip, then fades it
 * back in over the other half. Calls made during a cross-fade are ignored.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// On the World: cross-fades the game music to World.baseMusicAudio's clip newMusicIndex.
/// </summary>
public class AmbientAudioTrigger : MonoBehaviour
{
	public int newMusicIndex;
	public float crossFadeTimeInSeconds;
	bool crossFading;

	public void CrossFadeMainAudio()
	{
		if (!crossFading)
		{
			StartCoroutine(CrossFade());
		}
	}

	IEnumerator CrossFade()
	{
		crossFading = true;
		float halfTime = crossFadeTimeInSeconds / 2f;
		// The speed covers the whole music volume in halfTime: volume 0.8 over 4 seconds gives
		// halfTime 2 and a speed of 0.4 per second.
		float fadeSpeed = AudioMixer.staticMusicVolume[0] / halfTime;
		Menu.MusicVolumeUp(false, fadeSpeed);
		yield return new WaitForSeconds(halfTime);
		Menu.PassNewMusicClip(GetComponent<World>().baseMusicAudio.audioClips[newMusicIndex], AudioMixer.staticMusicVolume[0]);
		Menu.PlayMusic(true);
		Menu.MusicVolumeUp(true, fadeSpeed);
		yield return new WaitForSeconds(halfTime);
		crossFading = false;
	}
}
