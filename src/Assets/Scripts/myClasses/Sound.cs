using UnityEngine;

namespace myClasses
{
	// Playing clips on an AudioSource. The short forms leave loop, delay and listener-pause handling as the source has them.
	public static class Sound
	{
		public static void ReplaceClipAndPlayAudio(this AudioSource source, AudioClip clip, float volume)
		{
			source.clip = clip;
			PlayAudio(source, volume);
		}

		// ignoreListenerPause: the sound still plays while AudioListener.pause is set (menus, loading).
		public static void ReplaceClipAndPlayAudio(this AudioSource source, AudioClip clip, float volume, bool loop, float delay, bool ignoreListenerPause)
		{
			source.clip = clip;
			PlayAudio(source, volume, loop, delay, ignoreListenerPause);
		}

		public static void PlayAudio(AudioSource source, float volume)
		{
			source.volume = volume;
			source.Play();
		}

		public static void PlayAudio(AudioSource source, float volume, bool loop, float delay, bool ignoreListenerPause)
		{
			source.volume = volume;
			source.loop = loop;
			source.ignoreListenerPause = ignoreListenerPause;
			if (delay > 0)
			{
				source.PlayDelayed(delay);
			}
			else
			{
				source.Play();
			}
		}

		public static void LoadAudioClip(AudioSource source, AudioClip clip)
		{
			source.clip = clip;
		}
	}
}
