using UnityEngine;

public static partial class Scenes
{
	/// <summary>How far right of its start the intro's body lies.</summary>
	public const float IntroBody = 8f;

	/// <summary>The prologue. Segment 0: the intro (played once, not reset by a death), the head dropped at its start and
	/// the body ahead, where the hero starts again. Segment 2, from x 0: an "o" apart from "pen", to push into "open" for
	/// the door further on, the golden word "sun" and the easter-egg words "old", "goo" and "meteor" behind the start.
	/// 3: the hero pushes a "g" into "ap" (his reaction) and an "f" into "at" (his transformation). 4: spikes to jump
	/// over and a letter to push into a trap. 5: the scrambler's tutorial, "dwon" to scramble into "down" for the gate.
	/// 6: the use machine. 7: the press machine, which the hero starts by walking up to it, and the feed machine, both
	/// above the way and spawned with the segment (the feed machine shows its letters at once, from the Menu's sprites),
	/// and "un" for the s. 8: a closing press with a letter in it, low enough to jump over, and the end of the chapter.</summary>
	static void Chapter0(GameObject world)
	{
		GameObject intro = Engine.BuildPrefab(() => IntroObjects(new Vector3(SegmentX(0, 0), 0f, 0f), new Vector3(IntroBody, 0f, 0f)).gameObject);
		WorldTriggers introSegment = SegmentAt(world, 0, 0, new[] { new[] { intro } });
		introSegment.startPoint.position += new Vector3(IntroBody, 0f, 0f);
		introSegment.objectsReset[0] = false;
		SegmentAt(world, 0, 2,
			new[] { Letters("o", new Vector3(1.5f, 0f, 0f)), Letters("pen", new Vector3(4f, 0f, 0f)), Letters("sun", new Vector3(24f, 0f, 0f)), Letters("old", new Vector3(-10f, 0f, 0f)),
				Letters("goo", new Vector3(-16f, 0f, 0f)), Letters("meteor", new Vector3(-26f, 0f, 0f)) },
			new[] { Asset("door", "open", new Vector3(16f, 0f, 0f)) });
		SegmentAt(world, 0, 3, new[] { Letters("g", new Vector3(42f, 0f, 0f)), Letters("ap", new Vector3(46f, 0f, 0f)),
			Letters("f", new Vector3(56f, 0f, 0f)), Letters("at", new Vector3(60f, 0f, 0f)) });
		Hazard("spikes_death", new Vector3(86f, 0f, 0f));
		SegmentAt(world, 0, 4, new[] { Letters("t", new Vector3(94f, 0f, 0f)) });
		Hazard("trap_death", new Vector3(99f, 0f, 0f));
		SegmentAt(world, 0, 5, new[] { Letters("dwon", new Vector3(124f, 0f, 0f)) }, new[] { Asset("gate", "down", new Vector3(136f, 0f, 0f)) });
		SegmentAt(world, 0, 6, new[] { UseMachineObjects(UseMachine.MachineType.useMachine, "cat-sun", new Vector3(168f, 0f, 0f)) });
		SegmentAt(world, 0, 7, new[] { new[] { Engine.BuildPrefab(() => PressMachineObject("press_machine", new Vector3(206f, 5.5f, 0f)).transform.root.gameObject),
			Engine.BuildPrefab(() => PressMachineObject("feed_machine", new Vector3(220f, 5.5f, 0f), "rt").transform.root.gameObject) }, Letters("un", new Vector3(213f, 0f, 0f)) });
		SegmentAt(world, 0, 8, new[] { Letters("a", new Vector3(251.5f, 0f, 0f)) });
		PressWalls(new Vector3(252f, 0f, 0f), 5f, 2f, 6f);
		CinematicReaction(new Vector3(276f, 0f, 0f), HeroCinematicReactions.Reactions.LoadChapter).chapterToLoad = 2;
	}

	/// <summary>A deadly place on the ground from its left end: a trigger 1.5 wide and 0.5 high with the tag that kills.</summary>
	static GameObject Hazard(string deathTag, Vector3 leftFoot)
	{
		GameObject go = new GameObject(deathTag);
		go.tag = deathTag;
		go.transform.position = leftFoot + new Vector3(0.75f, 0.25f, 0f);
		Add<BoxCollider2D>(go, c => { c.size = new Vector2(1.5f, 0.5f); c.isTrigger = true; });
		return go;
	}
}
