using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The segments of each chapter, as Menu counts them.</summary>
	public static readonly int[] SegmentCounts = { 9, 10, 16, 13 };

	public const float SegmentLength = 40f;

	/// <summary>Where a segment starts: the segments follow each other every 40 along the ground, the prologue's first
	/// puzzle (segment 2) and the other chapters' first segment at x 0.</summary>
	public static float SegmentX(int chapter, int segment)
	{
		return SegmentLength * (segment - (chapter == 0 ? 2 : 0));
	}

	/// <summary>Scenes 1 to 4: a chapter on one ground with a wall at each end, the word scrambler, and its segments,
	/// each with its start point and the trigger 2 before it; the prologue starts with its intro, the other chapters
	/// with the debug start of the hero.</summary>
	public static void Chapter(int chapter)
	{
		Vector3 start = new Vector3(SegmentX(chapter, 0) + (chapter == 0 ? IntroBody : 0f), 0f, 0f);
		GameObject world = chapter == 0 ? WorldBase(chapter, start) : LevelBase(chapter, start);
		float left = SegmentX(chapter, 0) - 30f, right = SegmentX(chapter, SegmentCounts[chapter]) + 10f;
		Ground(new Vector3(left, 0f, 0f), right - left);
		Ground(new Vector3(left - 1f, 20f, 0f), 1f, 20f);
		Ground(new Vector3(right, 20f, 0f), 1f, 20f);
		world.transform.Find("level boundaries").GetComponent<LevelBoundaries>().area = new Rect(left - 50f, -30f, right - left + 100f, 100f);
		switch (chapter)
		{
			case 0: Chapter0(world); break;
			case 1: Chapter1(world); break;
			case 2: Chapter2(world); break;
			case 3: Chapter3(world); break;
		}
		World w = world.GetComponent<World>();
		for (int i = 0; i < SegmentCounts[chapter]; i++)
		{
			if (i >= w.worldTriggers.Length || w.worldTriggers[i] == null)
			{
				SegmentAt(world, chapter, i);
			}
		}
		LevelScrambler(world);
	}

	/// <summary>A segment of a chapter from its place on: its start point there and the trigger 2 before it, with the
	/// letters and assets it spawns.</summary>
	public static WorldTriggers SegmentAt(GameObject world, int chapter, int index, GameObject[][] prefabs = null, GameObject[] wcAssets = null)
	{
		float x = SegmentX(chapter, index);
		WorldTriggers segment = Segment(world, index, new Vector3(x, 0f, 0f), prefabs ?? new GameObject[0][], wcAssets ?? new GameObject[0]);
		Add<BoxCollider2D>(segment.gameObject, c =>
		{
			c.isTrigger = true;
			c.size = new Vector2(0.5f, 10f);
			c.offset = new Vector2(x - 2f, 5f);
		});
		return segment;
	}
}
