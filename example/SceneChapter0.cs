using UnityEngine;

public static partial class Scenes
{
	/// <summary>How far right of its start the intro's body lies.</summary>
	public const float IntroBody = 8f;

	/// <summary>The prologue. Segment 0: the intro (played once, not reset by a death), the head dropped at its start and
	/// the body ahead, where the hero starts again. Segment 2, from x 0:
	/// an "o" apart from "pen", to push into "open" for the door further on, the golden word "sun" and the easter-egg
	/// word "old" behind the start.</summary>
	static void Chapter0(GameObject world)
	{
		GameObject intro = Engine.BuildPrefab(() => IntroObjects(new Vector3(SegmentX(0, 0), 0f, 0f), new Vector3(IntroBody, 0f, 0f)).gameObject);
		WorldTriggers introSegment = SegmentAt(world, 0, 0, new[] { new[] { intro } });
		introSegment.startPoint.position += new Vector3(IntroBody, 0f, 0f);
		introSegment.objectsReset[0] = false;
		SegmentAt(world, 0, 2,
			new[] { Letters("o", new Vector3(1.5f, 0f, 0f)), Letters("pen", new Vector3(4f, 0f, 0f)), Letters("sun", new Vector3(24f, 0f, 0f)), Letters("old", new Vector3(-10f, 0f, 0f)) },
			new[] { Asset("door", "open", new Vector3(16f, 0f, 0f)) });
	}
}
