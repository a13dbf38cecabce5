using UnityEngine;
using Xunit;

public class J06KonamiTests
{
	[Fact]
	public void J06_KonamiCodeOnTheMainMenuOpensEverySegment()
	{
		Play.NewStart();
		SaveGameWrapper save = SaveGameWrapper.getInstance();
		save.SetInt("chapter", 0);
		save.SetInt("segment", 3);
		save.SetInt("achievedSegments", 3);
		save.SaveGameStorage();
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
		Play.NewStart();
		SaveGameWrapper save = SaveGameWrapper.getInstance();
		save.SetInt("achievedSegments", 3);
		save.SetInt("chapter", 0);
		save.SetInt("segment", 3);
		save.SaveGameStorage();
		Player.ToMainMenu(keepSave: true);

		foreach (KeyCode key in new[] { KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow,
			KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.Escape, KeyCode.Return })
			Player.Press(key);
		Player.Wait(0.1f);

		Assert.Equal(3, SaveGameWrapper.getInstance().GetInt("achievedSegments"));
	}
}
