using UnityEngine;

public static partial class Scenes
{
	/// <summary>Chapter 1.</summary>
	static void Chapter1(GameObject world)
	{
	}
}
