// Stands in for Unity's audio: AudioSource, AudioClip, AudioListener and AudioRolloffMode. No sound is made;
// a source plays its clip for the clip's length in unscaled time (by pitch), then stops unless it loops.
using System;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioClip : Object
	{
		public float length = 1f;

		public AudioClip() : this("AudioClip") { }

		/// <summary>Blank clip of the given length in seconds, for hosts.</summary>
		public AudioClip(string name, float length = 1f)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioListener : Behaviour
	{
		/// <summary>Pauses every source that does not ignore the listener pause.</summary>
		public static bool pause;

		// For Engine.Reset.
		internal static void Reset() { pause = false; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		// Kept only: nothing plays on its own when an object wakes.
		public bool playOnAwake = true;
		public bool ignoreListenerPause;
		public float spatialBlend;
		public float spread;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
		public float dopplerLevel = 1f;
		bool playing;
		bool paused;
		float position;
		float delay;

		/// <summary>Playback position in seconds.</summary>
		public float time { get { return position; } }

		/// <summary>True from Play until the clip has run out (or Stop/Pause/disabling); a listener pause keeps it true.</summary>
		public bool isPlaying { get { return playing && !paused && enabled; } }

		public void Play()
		{
			if (clip == null)
				return;
			if (!paused)
				position = 0f;
			playing = true;
			paused = false;
			delay = 0f;
		}

		public void PlayDelayed(float delay)
		{
			Play();
			this.delay = delay;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
			position = 0f;
		}

		public void Pause()
		{
			if (playing)
				paused = true;
		}

		internal static void UpdateAll(float unscaledDt)
		{
			foreach (AudioSource s in Engine.SceneComponents<AudioSource>())
				if (s.enabled)
					s.Advance(unscaledDt);
				else if (s.playing)
					s.Stop();
		}

		void Advance(float dt)
		{
			if (!playing || paused || (AudioListener.pause && !ignoreListenerPause))
				return;
			if (delay > 0f)
			{
				float wait = Math.Min(delay, dt);
				delay -= wait;
				dt -= wait;
			}
			if (clip == null)
			{
				playing = false;
				return;
			}
			position += dt * Math.Abs(pitch);
			if (position < clip.length)
				return;
			if (loop && clip.length > 0f)
				position %= clip.length;
			else
				Stop();
		}
	}
}
