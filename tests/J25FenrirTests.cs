/*
 * Drives the Fenrir boss fight from chapter 3's last segment, raising Fenrir's animation events by
 * hand to step through phases and end the fight, then follows the epilogue and the return to the
 * main menu. WalkIntoTheBossIntro fills the shared fight and fenrir fields, so every test calls
 * it, directly or through StartFight, before using Attacked or any event on fenrir.
 * AssertBackInTheMainMenuAtTheStart ends a test by waiting out the fade and checking for scene 0,
 * the active menu and chapter 0.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

public class J25FenrirTests
{
	static FenrirFight fight;
	static GameObject fenrir;

	/// <summary>Chapter 3's last segment resumed (x 480), the hero walks into the boss intro 3 further on.</summary>
	static void WalkIntoTheBossIntro()
	{
		Player.ResumeAt(3, 12);
		fight = Object.FindObjectOfType<FenrirFight>();
		fenrir = GameObject.Find("Fenrir");
		Player.Hold(1f, KeyCode.RightArrow);
	}

	/// <summary>Fenrir's intro clip played the showdown and started the fight's phase 0: a new hero stands at x 480.</summary>
	static void StartFight()
	{
		WalkIntoTheBossIntro();
		Player.Wait(2.5f);
	}

	static bool Attacked(string zone)
	{
		// Reads the animator's attackLeft, attackMiddle or attackRight bool, so zone must match
		// the parameter name's case.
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
		WalkIntoTheBossIntro();
		// Kept so the test can show it is destroyed once the new hero is spawned.
		GameObject firstHero = World.hero;
		Player.Wait(2f);
		Assert.True(fight.playShowdownCinematic.showdownCinematic.activeSelf);
		Assert.False(World.myHeroController.forceRunning);
		Assert.True(World.myHeroController.brakeHeroSpeed);
		// While the showdown plays, the phase is still -1 and the hero is braked rather than force
		// running.
		Assert.Equal(-1, fight.phase);
		Player.Wait(3f);

		Assert.True(firstHero == null);
		Assert.Equal(480f, World.hero.transform.position.x, 1);
		Assert.Equal(0, fight.phase);
		Assert.Equal(0, World.GetMemorizedPhase());
		Assert.True(Attacked("Left"));
		// the phases and the end come from Fenrir's state machine, which no clip stands in for
		for (int phase = 1; phase <= 4; phase++)
			Engine.AnimationEvent(fenrir, "BeginNextPhase");
		// Four events from phase 0 reach memorized phase 4, which must mark the fight won and
		// switch off the teleporter configurator.
		Assert.Equal(4, World.GetMemorizedPhase());
		Assert.True(World.bossFightWon);
		Assert.False(fight.teleporterConfiguratorFenrirScript.gameObject.activeSelf);
		// The cinematic switch hides the hero within 0.1 s, and LoadEpilogue then loads scene 5.
		Engine.AnimationEvent(fenrir, "SwitchToCinematicFenrir");
		Player.Wait(0.1f);
		Assert.False(World.hero.activeSelf);
		Engine.AnimationEvent(fenrir, "LoadEpilogue");
		Player.Wait(1f);
		Assert.Equal(5, Application.loadedLevel);

		// the epilogue's clip allows the abort after 20 seconds
		Player.Wait(20f);
		SteamUserStats.GetAchievement("FINISH_EPILOGUE", out bool achieved);
		Assert.True(achieved);
		Player.Press(KeyCode.Return);
		AssertBackInTheMainMenuAtTheStart();
	}

	[Fact]
	public void J25_FenrirAttacksTheZoneTheHeroStandsIn()
	{
		StartFight();
		// Holding right for 1.5 s puts the hero in the middle zone, and only attackMiddle is set.
		Player.Hold(1.5f, KeyCode.RightArrow);
		Player.Wait(1f);
		Assert.True(Attacked("Middle"));
		Assert.False(Attacked("Left") || Attacked("Right"));
		// The hand hit passes the hero's zone into the animator as hero_is_middle.
		Engine.AnimationEvent(fenrir, "HitHeroWithHand");
		Assert.True(fight.fenrirAnimator.GetBool("hero_is_middle"));
		Player.Hold(1f, KeyCode.RightArrow);
		Player.Wait(1f);

		Assert.True(Attacked("Right"));
		Assert.False(Attacked("Left"));
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J25_InPhaseZeroTheSpawnsorOpensAndSendsTheWordTheHeroQueues()
	{
		StartFight();
		Player.Wait(2f);
		UseMachine spawnsor = fight.spawnsor;
		Assert.True(spawnsor.IsActivated);
		// Holding right for 0.6 s reaches the machine, Return starts using it, and the letter
		// picks queue e, p, o, h.
		Player.Hold(0.6f, KeyCode.RightArrow);
		J18UseMachineTests.Key(KeyCode.Return);
		Assert.True(HeroController.heroIsUsingDisplay);
		J18UseMachineTests.PickLetters(0, 1, 1, 1);
		Assert.Equal("epoh", string.Concat(spawnsor.instantiationStrings));
		J18UseMachineTests.Key(KeyCode.Return);
		Player.Wait(1.5f);

		// Sending saves "hope" as a found word, empties the queue and resets the timer.
		Assert.True(SaveGameWrapper.getInstance().GetDictionary("FoundWords").ContainsKey("hope"));
		Assert.Empty(spawnsor.instantiationStrings);
		Assert.True(spawnsor.timer.GetBool("reset"));
		// The sent letters, sorted by x, read "hope" from left to right, and every gate is told to
		// close.
		Assert.Equal("hope", string.Concat(Object.FindObjectsOfType<LetterCurveLerp>().OrderBy(l => l.transform.position.x).Select(l => l.GetComponent<LetterBehaviour>().letterScript.thisLetter)));
		Assert.All(fight.gates, g => Assert.True(g.GetBool("close")));
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J25_APhaseAdvancesOnlyWhileTheHeroLivesAndOutlastsItsDeath()
	{
		StartFight();
		Engine.AnimationEvent(fenrir, "BeginNextPhase");
		// The hero is destroyed between two phase events, and the second event, raised with no
		// live hero, must not advance past phase 1.
		World.hero.SendMessage("PressDestroy");
		Engine.AnimationEvent(fenrir, "BeginNextPhase");
		Assert.Equal(1, fight.phase);
		Player.Wait(3.5f);

		// Clearing attackLeft means the later check can only see an attack set after the respawn,
		// not the one left over from phase 0.
		fight.fenrirAnimator.ResetTrigger("attackLeft");
		Player.Wait(2f);

		Assert.False(HeroController.heroDied);
		Assert.Equal(1, fight.phase);
		Assert.Equal(1, World.GetMemorizedPhase());
		Assert.True(Attacked("Left"));
		Engine.AnimationEvent(fenrir, "BeginNextPhase");
		Assert.Equal(2, fight.phase);
		// Advancing to phase 2 moves the start point to (497, 0, 0).
		Assert.Equal(new Vector3(497f, 0f, 0f), World.staticStartPoint.position);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J25_TheEndOfTheFightReturnsToTheMenuInTheDemoAndGoesOnToChapterTwoOtherwise()
	{
		StartFight();
		// Without the demo flag, CheckDemo goes on to scene 3.
		Engine.AnimationEvent(GameObject.Find("cinematic fenrir"), "CheckDemo");
		Player.Wait(3f);
		Assert.Equal(3, Application.loadedLevel);

		// The fight is resumed again for the demo case, and with isDemoMenu set, CheckDemo ends in
		// the main menu.
		StartFight();
		Menu.Instance.isDemoMenu = true;
		Engine.AnimationEvent(GameObject.Find("cinematic fenrir"), "CheckDemo");
		AssertBackInTheMainMenuAtTheStart();
	}

	[Fact]
	public void J25_TheEpilogueWaitsForItsEndUnlessEscapeIsPressedOutsideThePause()
	{
		Player.ResumeAt(0, 2);
		// Loads the epilogue scene directly, and Return during the first 3 s does not leave it.
		Engine.LoadScene(5);
		Player.Press(KeyCode.Return);
		Player.Wait(3f);
		Assert.Equal(5, Application.loadedLevel);
		// The first Escape pauses the game with time scale 0 and stays in scene 5. The second
		// reaches scene 0 within 3 s without unlocking FINISH_EPILOGUE.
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
