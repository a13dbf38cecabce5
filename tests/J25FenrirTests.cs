using Steamworks;
using UnityEngine;
using Xunit;

public class J25FenrirTests
{
	static FenrirFight fight;
	static GameObject fenrir;

	/// <summary>The arena played to the fight's phase 0: the showdown stopped the hero, a new hero stands at x -12.</summary>
	static void StartFight()
	{
		Player.StartFirstLevel(() => fight = Scenes.FenrirArena());
		fenrir = GameObject.Find("Fenrir");
		Engine.AnimationEvent(fenrir, "PlayBossFightIntro");
		Player.Wait(2f);
		Engine.AnimationEvent(fenrir, "StartBossFight");
		Player.Wait(0.1f);
	}

	static bool Attacked(string zone)
	{
		return fight.fenrirAnimator.GetBool("attack" + zone);
	}

	// the game ended: after the fade the main menu is up, at the first chapter again
	static void AssertBackInTheMainMenuAtTheStart()
	{
		Player.Wait(3f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Menu.menuActive);
		Assert.Equal(0, Menu.chapterNumber);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J25_TheShowdownStartsTheFightAndItsLastPhaseEndsInTheEpilogue()
	{
		Player.StartFirstLevel(() => fight = Scenes.FenrirArena());
		fenrir = GameObject.Find("Fenrir");
		GameObject firstHero = World.hero;
		Engine.AnimationEvent(fenrir, "PlayBossFightIntro");
		Player.Wait(2f);
		Assert.True(fight.playShowdownCinematic.showdownCinematic.activeSelf);
		Assert.False(World.myHeroController.forceRunning);
		Assert.True(World.myHeroController.brakeHeroSpeed);
		Engine.AnimationEvent(fenrir, "StartBossFight");
		Player.Wait(2.5f);

		Assert.True(firstHero == null);
		Assert.Equal(-12f, World.hero.transform.position.x, 1);
		Assert.Equal(0, fight.phase);
		Assert.Equal(0, World.GetMemorizedPhase());
		Assert.True(Attacked("Left"));
		for (int phase = 1; phase <= 4; phase++)
			Engine.AnimationEvent(fenrir, "BeginNextPhase");
		Assert.Equal(4, World.GetMemorizedPhase());
		Assert.True(World.bossFightWon);
		Assert.False(fight.teleporterConfiguratorFenrirScript.gameObject.activeSelf);
		Engine.AnimationEvent(fenrir, "SwitchToCinematicFenrir");
		Player.Wait(0.1f);
		Assert.False(World.hero.activeSelf);
		Engine.AnimationEvent(fenrir, "LoadEpilogue");
		Player.Wait(1f);
		Assert.Equal(5, Application.loadedLevel);

		Engine.AnimationEvent(GameObject.Find("Hoper"), "AllowAbort");
		SteamUserStats.GetAchievement("FINISH_EPILOGUE", out bool achieved);
		Assert.True(achieved);
		Player.Press(KeyCode.Return);
		AssertBackInTheMainMenuAtTheStart();
	}

	[Fact]
	public void J25_FenrirAttacksTheZoneTheHeroStandsIn()
	{
		StartFight();
		Player.Hold(1.5f, KeyCode.RightArrow);
		Player.Wait(1f);
		Assert.True(Attacked("Middle"));
		Assert.False(Attacked("Left") || Attacked("Right"));
		Player.Hold(1f, KeyCode.RightArrow);
		Player.Wait(1f);

		Assert.True(Attacked("Right"));
		Assert.False(Attacked("Left"));
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J25_APhaseAdvancesOnlyWhileTheHeroLivesAndOutlastsItsDeath()
	{
		StartFight();
		Engine.AnimationEvent(fenrir, "BeginNextPhase");
		World.hero.SendMessage("PressDestroy");
		Engine.AnimationEvent(fenrir, "BeginNextPhase");
		Assert.Equal(1, fight.phase);
		Engine.AnimationEvent(World.hero.transform.Find("heroSprites").gameObject, "HeroDied");
		Player.Wait(2f);

		fight.fenrirAnimator.ResetTrigger("attackLeft");
		Player.Wait(2f);

		Assert.False(HeroController.heroDied);
		Assert.Equal(1, fight.phase);
		Assert.Equal(1, World.GetMemorizedPhase());
		Assert.True(Attacked("Left"));
		Engine.AnimationEvent(fenrir, "BeginNextPhase");
		Assert.Equal(2, fight.phase);
		Assert.Equal(new Vector3(5f, 0f, 0f), World.staticStartPoint.position);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J25_TheEndOfTheFightReturnsToTheMenuInTheDemoAndGoesOnToChapterTwoOtherwise()
	{
		StartFight();
		Engine.AnimationEvent(GameObject.Find("cinematic fenrir"), "CheckDemo");
		Player.Wait(3f);
		Assert.Equal(3, Application.loadedLevel);

		StartFight();
		Menu.Instance.isDemoMenu = true;
		Engine.AnimationEvent(GameObject.Find("cinematic fenrir"), "CheckDemo");
		AssertBackInTheMainMenuAtTheStart();
	}

	[Fact]
	public void J25_TheEpilogueWaitsForItsEndUnlessEscapeIsPressedOutsideThePause()
	{
		Player.ResumeAt(0, 2);
		Engine.LoadScene(5);
		Player.Press(KeyCode.Return);
		Player.Wait(3f);
		Assert.Equal(5, Application.loadedLevel);
		Player.Press(KeyCode.Escape);
		Player.Wait(3f);
		Assert.Equal(5, Application.loadedLevel);
		Assert.Equal(0f, Time.timeScale);
		Player.Press(KeyCode.Escape);
		Player.Wait(3f);

		Assert.Equal(0, Application.loadedLevel);
		SteamUserStats.GetAchievement("FINISH_EPILOGUE", out bool achieved);
		Assert.False(achieved);
		Player.AssertNoExceptions();
	}
}
