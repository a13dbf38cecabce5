using UnityEngine;
using Xunit;

public class J06KonamiTests
{
	[Fact]
	public void J06_KonamiCodeOnTheMainMenuOpensEverySegment()
	{
		Player.SaveProgress(0, 3, 3).SaveGameStorage();
		Player.ToMainMenu(keepSave: true);

		foreach (KeyCode key in new[] { KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.DownArrow,
			KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.Escape, KeyCode.Return })
			Player.Press(key);
		Player.Wait(0.1f);

		Assert.Equal(48, SaveGameWrapper.getInstance().GetInt("achievedSegments"));
	}

	[Fact]
	public void J06_AWrongKeyStartsTheCodeAgain()
	{
		Player.SaveProgress(0, 3, 3).SaveGameStorage();
		Player.ToMainMenu(keepSave: true);

		foreach (KeyCode key in new[] { KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow,
			KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.Escape, KeyCode.Return })
			Player.Press(key);
		Player.Wait(0.1f);

		Assert.Equal(3, SaveGameWrapper.getInstance().GetInt("achievedSegments"));
	}
}
