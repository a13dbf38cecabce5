using System;
using Steamworks;
using UnityEngine;
using Xunit;

public class J24CinematicsTests
{
	static HeroCinematicReactions reaction;

	static void LevelWith(HeroCinematicReactions.Reactions type, Action<HeroCinematicReactions> setup = null)
	{
		Player.StartFirstLevel(() =>
		{
			Scenes.Segment(Scenes.LevelBase(0, Vector3.zero), 0, Vector3.zero, new GameObject[0][], new GameObject[0]);
			reaction = Scenes.CinematicReaction(new Vector3(3f, 0f, 0f), type);
			setup?.Invoke(reaction);
		});
	}

	[Fact]
	public void J24_TheHeroWalksIntoACinematicAndANewHeroPlaysOn()
	{
		LevelWith(HeroCinematicReactions.Reactions.SwitchToCinematic);
		GameObject hero = World.hero;
		Transform cinematicHero = reaction.cinematicHero;
		GameObject cameraGroup = GameObject.FindGameObjectWithTag("main_camera_group");
		Player.Hold(1f, KeyCode.RightArrow);
		Player.Wait(3f);

		Assert.False(hero.activeSelf);
		Assert.Equal(cinematicHero.position, hero.transform.position);
		Assert.True(cinematicHero.gameObject.activeSelf);
		Assert.True(cinematicHero.GetComponent<AudioListener>().enabled);
		Assert.True(reaction.cinematicAnimator.GetBool("activate"));
		Assert.True(reaction.cinematicCamera.enabled);
		Assert.False(cameraGroup.activeSelf);
		Assert.Equal(reaction.cinematicCamera.transform.parent, GameObject.FindGameObjectWithTag("paper_overlay").transform.parent);

		Engine.AnimationEvent(reaction.gameObject, "ResetIntroCinematicsWithDeactivationChildCount", 0);
		Player.Hold(0.5f, KeyCode.RightArrow);
		Assert.True(hero == null);
		Assert.False(cinematicHero.GetComponent<AudioListener>().enabled);
		Assert.Equal(World.hero.transform, CameraFollow.hero);
		Assert.True(World.hero.transform.position.x > reaction.transform.position.x + 1f);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J24_AStopTriggerBrakesTheHero()
	{
		LevelWith(HeroCinematicReactions.Reactions.Stop);
		Player.Hold(1.5f, KeyCode.RightArrow);
		float x = World.hero.transform.position.x;
		Player.Hold(1f, KeyCode.RightArrow);

		Assert.True(World.myHeroController.brakeHeroSpeed);
		Assert.True(x > 3f && x < 5f, "x " + x);
		Assert.Equal(x, World.hero.transform.position.x, 2);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J24_TheEndOfAChapterUnlocksItsAchievementAndLoadsTheNext()
	{
		LevelWith(HeroCinematicReactions.Reactions.LoadChapter, r => r.chapterToLoad = 2);
		Player.Hold(1f, KeyCode.RightArrow);
		SteamUserStats.GetAchievement("FINISH_C00", out bool achieved);
		Assert.True(achieved);
		Player.Wait(3f);

		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, Menu.chapterNumber);
		Assert.Equal(0, Menu.segmentNumber);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J24_TheRestartMenuOpensAndShowsItsPoints()
	{
		LevelWith(HeroCinematicReactions.Reactions.ShowRestartMenu);
		Player.Hold(1f, KeyCode.RightArrow);
		Player.Wait(6f);
		Assert.Contains(GUI.drawings, d => d.text == "background_0");
		Assert.Empty(Player.Points());
		Player.Wait(12f);

		Assert.NotEmpty(Player.Points());
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J24_AnActivationTriggerStartsAHeroCinematicOnItsAsset()
	{
		GameObject asset = Engine.BuildPrefab(() =>
		{
			GameObject go = new GameObject("cinematic asset");
			Scenes.Child(go, "animated").AddComponent<Animator>();
			return go;
		});
		asset.transform.position = new Vector3(8f, 0f, 0f);
		Player.StartFirstLevel(() => Scenes.ActivatedAsset(Scenes.LevelBase(0, Vector3.zero), asset, new Vector3(3f, 0f, 0f),
			ActivationTrigger.AssetType.HeroCinematics, t => t.AddComponent<HeroCinematics>().cinematicIndex = 2));
		Player.Hold(1f, KeyCode.RightArrow);

		Animator animator = GameObject.Find("animated").GetComponent<Animator>();
		Assert.Equal(2, animator.GetInteger("cinematic_index"));
		Assert.True(animator.GetBool("activate"));
		Player.AssertNoExceptions();
	}
}
