using UnityEngine;

public static partial class Scenes
{
	/// <summary>Chapter 2, with the level's sound settings (reverb zones, recorded pitches). Segment 0, from x 0: an "o"
	/// hung on a rope, to push onto the spikes at x 8 (the rope drops and shrinks; jump the spikes), and decorations
	/// that run by themselves from x 14. Segment 1, from x 40: a trigger that greys the paper overlay, the oblivion
	/// machine shivering and an eye set on the camera that follows the hero. Segment 2, from x 80: an "r" apart from
	/// "ip", to push into "rip", whose tombstone flies to the hero, the lightning with its thunder and a trigger that
	/// turns the paper overlay back. Segment 3, from x 120: a spawnsor for "cat" and "sun", active from its start.
	/// Segment 10, from x 400: an "r" apart from "ain", to push into "rain" for the rain cloud, in rain. Segment 15,
	/// from x 600: the cinematic that loads chapter 3.</summary>
	static void Chapter2(GameObject world)
	{
		SoundSettings();
		SegmentAt(world, 2, 0, new[] { new[] { RopeLetter('o', new Vector3(3f, 0f, 0f)), Decorations(new Vector3(14f, 0f, 0f)) } });
		Hazard("spikes_death", new Vector3(7.25f, 0f, 0f));
		PaperOverlayTriggerObject(new Vector3(44f, 0f, 0f), 1, 0);
		OblivionMachineObject(new Vector3(50f, 0f, 0f));
		Eye(new Vector3(56f, 4f, 0f), GameObject.FindWithTag("main_camera_group").transform);
		SegmentAt(world, 2, 2, new[] { Letters("r", new Vector3(81.5f, 0f, 0f)), Letters("ip", new Vector3(84f, 0f, 0f)), new[] { LightningPrefab(new Vector3(95f, 12f, 0f)) } });
		PaperOverlayTriggerObject(new Vector3(110f, 0f, 0f), 0, 0);
		SegmentAt(world, 2, 3, new[] { UseMachineObjects(UseMachine.MachineType.Spawnsor, "cat-sun", new Vector3(128f, 0f, 0f)) });
		SegmentAt(world, 2, 10, new[] { Letters("r", new Vector3(401.5f, 0f, 0f)), Letters("ain", new Vector3(404f, 0f, 0f)), new[] { Rain(new Vector3(410f, 0f, 0f)) } });
		CinematicReaction(new Vector3(606f, 0f, 0f), HeroCinematicReactions.Reactions.LoadChapter).chapterToLoad = 4;
	}
}
