/*
 * Checks hero cinematics by resuming chapter segments, walking the hero with the arrow keys, and
 * asserting on the hero, cameras, animators and menu state the triggers leave behind. Reaction
 * returns the first HeroCinematicReactions of a given type and throws if the scene has none.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

public class J24CinematicsTests
{
	static HeroCinematicReactions Reaction(HeroCinematicReactions.Reactions type)
	{
		return UnityEngine.Object.FindObjectsOfType<HeroCinematicReactions>().First(r => r.reactions == type);
	}

	[Fact]
	public void J24_TheHeroWalksIntoACinematicAndANewHeroPlaysOn()
	{
		Player.ResumeAt(1, 5);
		HeroCinematicReactions reaction = Reaction(HeroCinematicReactions.Reactions.SwitchToCinematic);
		GameObject hero = World.hero;
		Transform cinematicHero = reaction.cinematicHero;
		GameObject cameraGroup = GameObject.FindGameObjectWithTag("main_camera_group");
		Player.Hold(1f, KeyCode.RightArrow);
		// on the way an activation trigger starts a hero cinematic on its asset
		Animator asset = GameObject.Find("doom cinematic(Clone)").GetComponentInChildren<Animator>();
		Assert.Equal(2, asset.GetInteger("cinematic_index"));
		Assert.True(asset.GetBool("activate"));
		Player.Hold(1f, KeyCode.RightArrow);
		Player.Wait(1f);

		// After the switch, the player's hero is hidden at the cinematic hero's spot and the
		// cinematic hero holds the audio listener. The cinematic camera replaces the main camera
		// group and has the paper overlay under its parent.
		Assert.False(hero.activeSelf);
		Assert.Equal(cinematicHero.position, hero.transform.position);
		Assert.True(cinematicHero.gameObject.activeSelf);
		Assert.True(cinematicHero.GetComponent<AudioListener>().enabled);
		Assert.True(reaction.cinematicCamera.enabled);
		Assert.False(cameraGroup.activeSelf);
		Assert.Equal(reaction.cinematicCamera.transform.parent, GameObject.FindGameObjectWithTag("paper_overlay").transform.parent);

		// the cinematic's clip gives the main camera back and a new hero on the trigger
		Player.Wait(2f);
		Player.Hold(0.5f, KeyCode.RightArrow);
		// The original hero is destroyed. The new World.hero stands more than 1 past the trigger,
		// CameraFollow tracks him, and the overlay is back under the camera group.
		Assert.True(hero == null);
		Assert.False(cinematicHero.gameObject.activeSelf);
		Assert.True(cameraGroup.activeSelf);
		Assert.Same(cameraGroup.transform, GameObject.FindGameObjectWithTag("paper_overlay").transform.parent);
		Assert.Equal(World.hero.transform, CameraFollow.hero);
		Assert.True(World.hero.transform.position.x > reaction.transform.position.x + 1f);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J24_StopAndBalanceTriggersHoldTheHeroUntilTheirCinematicsLetHimGo()
	{
		Player.ResumeAt(1, 4);
		Player.Hold(1.5f, KeyCode.RightArrow);
		float x = World.hero.transform.position.x;
		Player.Hold(1f, KeyCode.RightArrow);
		// The stop trigger brakes the hero between x 165 and 168, and he stays there to two
		// decimals while right is still held.
		Assert.True(World.myHeroController.brakeHeroSpeed);
		Assert.InRange(x, 165f, 168f);
		Assert.Equal(x, World.hero.transform.position.x, 2);
		// the stop's cinematic zooms the camera out where he stands, back in over the next 20
		Assert.True(Camera.main.orthographicSize > 12f);
		Player.Hold(2f, KeyCode.RightArrow);
		// After two more seconds of right, the cinematic has let him go and he has moved over 5
		// units.
		Assert.True(World.hero.transform.position.x > x + 5f);

		Player.Hold(1f, KeyCode.RightArrow);
		x = World.hero.transform.position.x;
		// The balance trigger sets the animator's scared flag and holds him the same way.
		Assert.True(World.myHeroController.animator.GetBool("scared"));
		Player.Hold(1f, KeyCode.RightArrow);
		Assert.Equal(x, World.hero.transform.position.x, 2);
		Player.Hold(2f, KeyCode.RightArrow);
		Assert.True(World.hero.transform.position.x > x + 5f);
		// By the end the camera size is back at 9, compared to the nearest whole unit.
		Assert.Equal(9f, Camera.main.orthographicSize, 0);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J24_TheEndOfAChapterUnlocksItsAchievementAndLoadsTheNext()
	{
		Player.ResumeAt(1, 9);
		Player.Hold(4f, KeyCode.RightArrow);
		// The achievement is read straight after the 4 s walk to the chapter's end.
		SteamUserStats.GetAchievement("FINISH_C01", out bool achieved);
		Assert.True(achieved);
		Player.Wait(3f);

		// After the 3 s load, the game is in scene 3 at chapter 2, segment 0.
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(2, Menu.chapterNumber);
		Assert.Equal(0, Menu.segmentNumber);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J24_TheRestartMenuBehindTheStartOpensAndShowsItsPoints()
	{
		Player.ResumeAt(1, 0);
		// After walking left off the start and waiting 6 s, the restart menu background shows with
		// no points yet; 12 s later points are listed.
		Player.Hold(3f, KeyCode.LeftArrow);
		Player.Wait(6f);
		Assert.Contains(GUI.drawings, d => d.text == "background_0");
		Assert.Empty(Player.Points());
		Player.Wait(12f);

		Assert.NotEmpty(Player.Points());
		Player.AssertNoExceptions();
	}
}
