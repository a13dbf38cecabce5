/*
 * Checks the key sequence on the main menu. From a save with 3 achieved segments, the full
 * sequence raises achievedSegments to 48. A sequence with one wrong key leaves it at 3.
 */
using UnityEngine;
using Xunit;

public class J06KonamiTests
{
	// the segments achieved after a player with 3 of them presses the keys on the main menu
	static int AchievedAfter(params KeyCode[] keys)
	{
		Player.SaveProgress(0, 3, 3).SaveGameStorage();
		Player.ToMainMenu(keepSave: true);
		foreach (KeyCode key in keys)
			Player.Press(key);
		Player.Wait(0.1f);
		return SaveGameWrapper.getInstance().GetInt("achievedSegments");
	}

	[Fact]
	public void J06_KonamiCodeOnTheMainMenuOpensEverySegment()
	{
		Assert.Equal(48, AchievedAfter(KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.DownArrow,
			KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.Escape, KeyCode.Return));
	}

	[Fact]
	public void J06_AWrongKeyStartsTheCodeAgain()
	{
		// The fourth key is LeftArrow where DownArrow belongs, and every key after it matches.
		// Nothing unlocks, so a wrong key sends the sequence back to its start.
		Assert.Equal(3, AchievedAfter(KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow,
			KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.Escape, KeyCode.Return));
	}
}
