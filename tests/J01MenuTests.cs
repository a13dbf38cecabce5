/*
 * Drives a fresh start through the logo, press-any-key and gamma screens to the main menu, and
 * checks that saved progress opens a longer menu without the gamma step.
 */
using UnityEngine;
using Xunit;

public class J01MenuTests
{
	[Fact]
	public void J01_FirstStartShowsLogosAnyKeyGammaThenStartSettingsExit()
	{
		Player.StartGame();
		Player.Wait(0.5f);
		Assert.Equal(new[] { "background_2" }, Player.Screen());
		Player.Wait(7.5f);
		Assert.Contains("Press Any Key To Start", Player.Screen());

		Player.Press(KeyCode.Return);
		Player.Wait(1f);
		Assert.Contains("GAMMA", Player.Screen());
		Player.Press(KeyCode.Return);

		// The bracketed entry is the one that Return starts.
		Assert.Equal(new[] { "[START]", "SETTINGS", "EXIT" }, Player.Points());
		Assert.Empty(Player.Errors());
	}

	[Fact]
	public void J01_ProgressGivesResumeChaptersStatsScrapbookWithoutGamma()
	{
		Player.SaveProgress(1, 2, 10).SaveGameStorage();

		Player.ToMainMenu(keepSave: true);

		Assert.Equal(new[] { "[RESUME]", "CHAPTER_SELECTION", "SETTINGS", "STATS", "SCRAPBOOK", "EXIT" }, Player.Points());
	}
}
