/*
 * Drives the pause menu inside a running level. Escape opens it with RESUME selected and MAIN_MENU
 * listed, and it stops time and audio. Each test then checks how leaving the menu brings them
 * back.
 */
using UnityEngine;
using Xunit;

public class J03PauseTests
{
	[Fact]
	public void J03_EscapePausesTheLevelAndResumeContinues()
	{
		Player.ResumeAt(0, 2);
		Player.Press(KeyCode.Escape);

		Assert.Equal("[RESUME]", Player.Points()[0]);
		Assert.Contains("MAIN_MENU", Player.Points());
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		// Time.time is read before a one-second wait and must be unchanged afterwards, which shows
		// that a zero timeScale freezes game time.
		float time = Time.time;
		Player.Wait(1f);
		Assert.Equal(time, Time.time);

		Player.Press(KeyCode.Return);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Empty(Player.Points());
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J03_BackClosesThePauseMenu()
	{
		Player.ResumeAt(0, 2);
		Player.Press(KeyCode.Escape);
		Player.Wait(0.5f);
		Player.Press(KeyCode.Escape);

		Assert.False(Menu.menuActive);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void J03_MainMenuReturnsToTheMainMenuScene()
	{
		Player.ResumeAt(0, 2);
		Player.Press(KeyCode.Escape);
		Player.Pick("MAIN_MENU");
		Player.Wait(2f);

		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("[RESUME]", Player.Points()[0]);
		// Back on the main menu the bracketed first entry is RESUME again, and confirming it loads
		// scene 1 within the 1.5-second wait.
		Player.Press(KeyCode.Return);
		Player.Wait(1.5f);
		Assert.Equal(1, Application.loadedLevel);
	}
}
