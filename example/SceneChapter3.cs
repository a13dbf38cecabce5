using UnityEngine;

public static partial class Scenes
{
	/// <summary>Chapter 3. Segment 12, the last (x 480): the Fenrir arena, its boss intro 3 past the start, the hero's
	/// spawnsor 8 past.</summary>
	static void Chapter3(GameObject world)
	{
		FenrirArena(SegmentAt(world, 3, 12));
	}
}
