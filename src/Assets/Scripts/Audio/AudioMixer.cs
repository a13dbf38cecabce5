using UnityEngine;

// The game's sound banks (not UnityEngine.Audio's mixer). Each bank is a clip array with a volume array of the same
// indices, sized for every index the code uses and holding blank named clips; a scene may replace any of them.
public static class AudioMixer
{
	public static AudioClip[] staticMenuAudio = AudioMixerMenu.Clips("menu", 4);
	public static float[] staticMenuVolume = AudioMixerMenu.Volumes(4);

	// 0: main music (Menu.PassNewMusicClip replaces it); the volume indices also serve the special music.
	public static AudioClip[] staticGameMusic = AudioMixerMenu.Clips("game_music", 1);
	public static float[] staticMusicVolume = AudioMixerMenu.Volumes(1);

	// 0: roll, 1: roll of an "o", 2-3: respawn, 5-12: destroy.
	public static AudioClip[] staticLetterAudio = AudioMixerMenu.Clips("letter", 13);
	public static float[] staticLetterVolume = AudioMixerMenu.Volumes(13);

	// 0-1: soft landing, 2-3: hard landing.
	public static AudioClip[] staticLetterLandAudio = AudioMixerMenu.Clips("letter_land", 4);
	public static float[] staticLetterLandVolume = AudioMixerMenu.Volumes(4);

	public static AudioClip[] staticHeroDeathAudio = AudioMixerMenu.Clips("hero_death", 1);
	public static float[] staticHerodeathVolume = AudioMixerMenu.Volumes(1);

	// 0: wordcraft, 2: solid word, 3: too far, 4-6: just word.
	public static AudioClip[] staticWordCraftSound = AudioMixerMenu.Clips("wordcraft", 7);
	public static float[] staticWordcraftVolume = AudioMixerMenu.Volumes(7);

	// Called by animation events with the index of the assembly stage.
	public static AudioClip[] staticIntroBodyFindsAudio = AudioMixerMenu.Clips("intro_body_finds", 3);
	public static float[] staticIntroBodyFindsVolume = AudioMixerMenu.Volumes(3);

	// 16 each for letter, metal, stone; 6 for wood; the first half of each range for the left foot.
	public static AudioClip[] staticFootStepsAudio = AudioMixerMenu.Clips("footstep", 54);
	public static float[] staticFootstepsVolume = AudioMixerMenu.Volumes(54);

	// 0-14: landing by material, 15-20: hop landing.
	public static AudioClip[] staticHeroLandAudio = AudioMixerMenu.Clips("hero_land", 21);
	public static float[] staticHeroLandVolume = AudioMixerMenu.Volumes(21);

	public static AudioClip[] staticClimbingLadderAudio = AudioMixerMenu.Clips("climbing_ladder", 4);
	public static float[] staticClimbingLadderVolume = AudioMixerMenu.Volumes(1);

	public static AudioClip[] staticGrabLetterAudio = AudioMixerMenu.Clips("grab_letter", 3);
	public static float[] staticGrabLetterVolume = AudioMixerMenu.Volumes(1);

	public static AudioClip[] staticHeroThrowAudio = AudioMixerMenu.Clips("hero_throw", 5);
	public static float[] staticHeroThrowVolume = AudioMixerMenu.Volumes(5);
}
