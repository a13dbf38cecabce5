/*
 * Checks the game's flow from the main menu. Start passes through scene 6 before chapter scene 1.
 * Progress is saved on leaving and resumed on the next start. Chapter selection stops at the
 * achieved segments. Restart puts the hero back at the segment's start.
 */
using UnityEngine;
using Xunit;

public class J02GameFlowTests
{
	[Fact]
	public void J02_StartLoadsTheFirstChapterThroughTheLoadingScene()
	{
		Player.ToMainMenu();
		Player.Press(KeyCode.Return);
		Player.Wait(0.2f);
		Assert.Equal(6, Application.loadedLevel);
		Player.Wait(1f);

		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Menu.gameStarted);
		Player.Wait(3f);
		Assert.NotNull(World.hero);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J02_ProgressIsSavedAndResumedOnTheNextStart()
	{
		Player.ResumeAt(0, 2);
		// Placing the hero at x 38 takes it into segment 3 within half a second.
		World.hero.transform.position = new Vector3(38f, 0f, 0f);
		Player.Wait(0.5f);
		Assert.Equal(3, Menu.segmentNumber);
		Player.Press(KeyCode.Escape);
		Player.Pick("MAIN_MENU");
		Player.Wait(2f);
		Assert.Equal(0, Application.loadedLevel);

		Player.ToMainMenu(keepSave: true);
		Assert.Equal("[RESUME]", Player.Points()[0]);
		Player.Press(KeyCode.Return);
		Player.Wait(1.5f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(3, Menu.startSegment);
		// Resume puts the hero near x 40, compared to one decimal place.
		Assert.Equal(40f, World.hero.transform.position.x, 1);
	}

	[Fact]
	public void J02_ChapterSelectionWalksOnlyTheAchievedSegments()
	{
		Player.SaveProgress(1, 0, 12).SaveGameStorage();
		Player.ToMainMenu(keepSave: true);
		Player.Pick("CHAPTER_SELECTION");
		// Thirty presses go past the end of the achieved segments, but the selection stops on
		// cut_12 in chapter 1.
		for (int i = 0; i < 30; i++)
			Player.Press(KeyCode.RightArrow);
		Player.Wait(2f);
		Assert.Contains("cut_12", Player.Screen());
		Assert.Contains("CHAPTER 1", Player.Screen());
		Player.Press(KeyCode.Return);
		Player.Wait(1.5f);

		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(3, Menu.startSegment);
	}

	[Fact]
	public void J02_RestartStartsTheSegmentAgain()
	{
		Player.ResumeAt(0, 2);
		World.hero.transform.position = new Vector3(10f, 0f, 0f);
		Player.Press(KeyCode.Escape);
		Player.Pick("RESTART");
		Player.Wait(2f);

		Assert.Equal(1, Application.loadedLevel);
		// The hero is back at x 0 even though it was moved to x 10 before the restart.
		Assert.Equal(0f, World.hero.transform.position.x, 1);
	}
}
