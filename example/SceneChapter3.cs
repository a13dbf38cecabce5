using UnityEngine;

public static partial class Scenes
{
	/// <summary>Chapter 3.</summary>
	static void Chapter3(GameObject world)
	{
	}
}
