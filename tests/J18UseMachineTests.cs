/*
 * Checks use machines and spawnsors. The hero enters a display, which stops time, and picks
 * letters from a grid into the machine's queue. On leaving, the machine spawns the queued letters
 * one at a time from the front. The queue is read three ways that must agree: from
 * instantiationStrings, from WsLetter copies on queue plates ordered right to left, and from the
 * last character of each plate sprite's name. Queue edits made inside the display are kept on
 * Return and undone on Escape.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class J18UseMachineTests
{
	// the display of the use machine configured for "cat-sun" (its letters c a t s u n) in segment 6, past the scrambler's
	// tutorial, where the hero walks up to it
	static void StartAtDisplay()
	{
		Player.ResumeAt(0, 6);
		Player.Hold(0.6f, KeyCode.RightArrow);
	}

	// the display of the spawnsor configured for "cat-sun" in chapter 2's segment 3, where the hero walks up to it
	static void StartAtSpawnsor()
	{
		Player.ResumeAt(2, 3);
		Player.Hold(0.6f, KeyCode.RightArrow);
	}

	/// <summary>
	/// Found afresh on each use, which assumes a single UseMachine in the scene.
	/// </summary>
	static UseMachine Machine { get { return UnityEngine.Object.FindObjectOfType<UseMachine>(); } }

	static string Queue() { return string.Concat(Machine.instantiationStrings); }

	// the queue's letters on the display from right to left, and on the machine's plates
	static string DisplayQueue()
	{
		// A copy counts as queued when any of its transforms is a queue plate clone. name[9] is
		// the letter after the nine-character prefix.
		return string.Concat(UnityEngine.Object.FindObjectsOfType<WsLetter>().Where(l => l.GetComponentsInChildren<Transform>().Any(t => t.name == "queue plate(Clone)"))
			.OrderByDescending(l => l.transform.position.x).Select(l => l.name[9]));
	}

	static string Plates()
	{
		// Only renderers two levels below "queue plates" count, and each sprite's name ends in its
		// letter.
		return string.Concat(Machine.GetComponentsInChildren<SpriteRenderer>().Where(r => r.transform.parent.parent.name == "queue plates").Select(r => r.sprite.name.Last()));
	}

	static string Spawned() { return string.Concat(UnityEngine.Object.FindObjectsOfType<Letter>().OrderBy(l => l.transform.position.x).Select(l => l.thisLetter)); }

	internal static void Key(KeyCode key) { Player.Press(key); Player.Wait(0.3f); }

	// picks letters of the display's grid: arrows to the right, the pass key on each letter given
	internal static void PickLetters(params int[] steps)
	{
		// Steps are relative: each count of Rights starts from where the cursor was left by the
		// previous pick.
		foreach (int step in steps)
		{
			for (int i = 0; i < step; i++)
				Key(KeyCode.RightArrow);
			Key(KeyCode.Space);
		}
	}

	[Fact]
	public void J18_ThePlayerQueuesCatAndTheMachineSpawnsIt()
	{
		StartAtDisplay();
		Assert.True(HeroController.inDisplayTrigger);
		Key(KeyCode.Return);
		Assert.True(HeroController.heroIsUsingDisplay);
		Assert.True(DisplayCamera.displayCamera.enabled);
		Assert.Equal(0f, Time.timeScale);
		// Three picks queue "tac", shown the same way on the plates.
		PickLetters(0, 1, 1);
		Assert.Equal("tac", Queue());
		Assert.Equal("tac", Plates());
		Key(KeyCode.Return);

		Assert.False(HeroController.heroIsUsingDisplay);
		Assert.False(DisplayCamera.displayCamera.enabled);
		Assert.Equal(1f, Time.timeScale);
		// After 1.2 seconds the front letter, t, has spawned and left the queue. Six more seconds
		// spawn the rest, and the spawned letters read cat left to right.
		Player.Wait(1.2f);
		Assert.Equal("ac", Queue());
		Assert.Equal("t", Spawned());
		Player.Wait(6f);
		Assert.Equal("", Queue());
		Assert.Equal("", Plates());
		Assert.Equal("cat", Spawned());
		Assert.Contains("cat", WordCraft.horizontalWordCrafts);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J18_InTheQueueActionReordersRemoveDropsAndCancelRestores()
	{
		StartAtDisplay();
		Key(KeyCode.Return);
		PickLetters(0, 1, 1);
		// Down moves into the queue. Each round presses Right for one frame while Space is held,
		// then holds Space alone. The two rounds turn tac into cta.
		Key(KeyCode.DownArrow);
		Input.SetKeys(KeyCode.Space);
		for (int i = 0; i < 2; i++)
		{
			Input.SetKeys(KeyCode.Space, KeyCode.RightArrow);
			Engine.RunFrame();
			Input.SetKeys(KeyCode.Space);
			Player.Wait(0.5f);
		}
		Player.Hold(0.3f);
		Assert.Equal("cta", Queue());
		Assert.Equal("cta", DisplayQueue());
		Assert.Equal("cta", Plates());
		// Space alone removes the selected letter, leaving "ta". Escape then empties the queue and
		// resumes play with no points and nothing spawned.
		Key(KeyCode.Space);
		Assert.Equal("ta", Queue());
		Assert.Equal("ta", DisplayQueue());
		Key(KeyCode.Escape);

		Assert.Equal("", Queue());
		Assert.Equal("", Plates());
		Assert.False(HeroController.heroIsUsingDisplay);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Player.Points());
		Player.Wait(2f);
		Assert.Equal("", Spawned());
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J18_AFullQueueTakesNoMoreLetters()
	{
		StartAtDisplay();
		Key(KeyCode.Return);
		// Four picks, tacc, fill the queue, and at least six letter animators show the full flag.
		// A further pick held for 1.2 seconds adds nothing.
		PickLetters(0, 0, 1, 1);
		Assert.Equal("tacc", Queue());
		Assert.True(UnityEngine.Object.FindObjectsOfType<Animator>().Where(a => a.GetBool("use_machine_letter") && a.GetBool("queue_full")).Count() >= 6);
		Key(KeyCode.UpArrow);
		Key(KeyCode.RightArrow);
		Input.SetKeys(KeyCode.Space);
		Player.Hold(1.2f, KeyCode.Space);
		Assert.Equal("tacc", Queue());
	}

	[Fact]
	public void J18_ASpawnsorSpawnsIntoItsSpawnsorUntilPlatformEventsStopIt()
	{
		// Chapter 2 segment 3 holds the spawnsor.
		StartAtSpawnsor();
		GameObject platform = new GameObject("platform");
		platform.AddComponent<PlatformEvents>();
		Engine.RunFrame();
		// The bit condition set to 1 holds the queued c back; set to 0, the c spawns within half a
		// second with spawn and spawnsor set.
		Engine.AnimationEvent(platform, "StopUseMachine_BitCondition", 1);
		Key(KeyCode.Return);
		PickLetters(0);
		Key(KeyCode.Return);
		Player.Wait(1f);
		Assert.Equal("c", Queue());

		Engine.AnimationEvent(platform, "StopUseMachine_BitCondition", 0);
		Player.Wait(0.5f);
		Assert.Equal("", Queue());
		Assert.True(Machine.GetComponent<Animator>().GetBool("spawn"));
		Assert.True(UnityEngine.Object.FindObjectOfType<LetterBehaviour>().GetComponent<Animator>().GetBool("spawnsor"));
		Player.AssertNoExceptions();
	}
}
