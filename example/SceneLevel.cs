using UnityEngine;

public static partial class Scenes
{
	/// <summary>Scenes 1 to 4: one small level of the chapter.</summary>
	public static void Level(int chapter)
	{
		Common();
	}

	/// <summary>Scene 5: the epilogue.</summary>
	public static void Epilogue()
	{
		Common();
	}

	static void RegisterLevelAssets()
	{
	}
}
