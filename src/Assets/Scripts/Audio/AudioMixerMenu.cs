using UnityEngine;

// The main menu's sound bank: 0 music, 1 move, 2 choose, 3 back. Blank named clips until a scene replaces them.
public static class AudioMixerMenu
{
	public static AudioClip[] staticMenuAudio = Clips("main_menu", 4);
	public static float[] staticMenuVolume = Volumes(4);
	public static float staticMasterVolume = 1f;

	internal static AudioClip[] Clips(string bankName, int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
		{
			clips[i] = new AudioClip();
			clips[i].name = bankName + "_" + i;
		}
		return clips;
	}

	internal static float[] Volumes(int count)
	{
		float[] volumes = new float[count];
		for (int i = 0; i < count; i++)
		{
			volumes[i] = 1f;
		}
		return volumes;
	}
}
