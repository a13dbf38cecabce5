using UnityEngine;

public static partial class Scenes
{
	/// <summary>Chapter 2.</summary>
	static void Chapter2(GameObject world)
	{
	}
}
