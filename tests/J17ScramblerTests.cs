/*
 * Checks the word scrambler. Beside at least two letters, Return stops time and shows a zoomed
 * camera with a WsLetter copy of each letter. Arrows move the selection, and arrows pressed with
 * Space held move the selected copy. Return writes the new order back to the real letters, while
 * Escape restores them. Each test starts from a save past the scrambler's tutorial and loads a
 * registered chapter 1 scene with the words and a scrambler. Rows and words are read by x, so
 * left-to-right position is the spelling.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class J17ScramblerTests
{
	// a player past the scrambler's tutorial resumes chapter 1, whose first segment holds the words
	static void StartBeside(params GameObject[][] words)
	{
		// The progress is written to storage before going to the menu, and keepSave keeps it so
		// that Return on the menu resumes chapter 1.
		Player.SaveProgress(1, 0, 10).SaveGameStorage();
		Player.ToMainMenu(keepSave: true);
		// Scene index 2 is registered as Chapter1 before Return is pressed, so loading it builds
		// this layout.
		Engine.RegisterScene(2, "Chapter1", () =>
		{
			GameObject world = Scenes.LevelBase(1, Vector3.zero);
			Scenes.Segment(world, 0, Vector3.zero, words, new[] { Scenes.Asset("door", "open", new Vector3(40f, 0f, 0f)) });
			Scenes.LevelScrambler(world);
		});
		Player.Press(KeyCode.Return);
		Player.Wait(3f);
	}

	/// <summary>
	/// Sorting by x makes index 0 the leftmost copy, which is the one selected on entry.
	/// </summary>
	static WsLetter[] Copies() { return UnityEngine.Object.FindObjectsOfType<WsLetter>().OrderBy(l => l.transform.position.x).ToArray(); }

	// the copies' letters from left to right: the scramble row, or the row below it
	static string Row(bool upper) { return string.Concat(Copies().Where(l => l.transform.position.y > 3f == upper).Select(l => l.name[9])); }

	static string Word() { return string.Concat(UnityEngine.Object.FindObjectsOfType<Letter>().OrderBy(l => l.transform.position.x).Select(l => l.thisLetter)); }

	static void Key(KeyCode key) { Player.Press(key); Player.Wait(0.3f); }

	// the action key held while an arrow is pressed, as long as a player takes
	static void Move(KeyCode arrow)
	{
		// Space and the arrow go down together for a single frame, then Space alone is held for
		// half a second.
		Input.SetKeys(KeyCode.Space, arrow);
		Engine.RunFrame();
		Player.Hold(0.5f, KeyCode.Space);
	}

	[Fact]
	public void J17_TheHeroScramblesTacIntoCat()
	{
		StartBeside(Scenes.Letters("tac", new Vector3(0.5f, 0f, 0f)));
		Assert.Equal(new[] { "tac" }, WordCraft.horizontalWordCrafts);
		Key(KeyCode.Return);

		Camera zoom = Camera.main.transform.Find("scramble camera").GetComponent<Camera>();
		Assert.True(zoom.enabled);
		// The scramble camera is zoomed to 0.8 of the main camera's size, checked to 3 places.
		Assert.Equal(Camera.main.orthographicSize * 0.8f, zoom.orthographicSize, 3);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(new[] { "Scramble_t(Clone)", "Scramble_a(Clone)", "Scramble_c(Clone)" }, Copies().Select(l => l.name));
		Assert.True(Copies()[0].GetComponentInChildren<Animator>().GetBool("selected"));
		// Trace: two Rights select c, and two moves left carry it to the front, giving cta. One
		// Right then selects t, and a move right swaps it past a, giving cat.
		Key(KeyCode.RightArrow);
		Key(KeyCode.RightArrow);
		Move(KeyCode.LeftArrow);
		Move(KeyCode.LeftArrow);
		Key(KeyCode.RightArrow);
		Move(KeyCode.RightArrow);
		Assert.Equal("cat", Row(true));
		Key(KeyCode.Return);
		Player.Wait(1f);

		Assert.Equal(1f, Time.timeScale);
		Assert.False(HeroController.heroIsScrambling);
		Assert.Empty(Copies());
		Assert.Equal("cat", Word());
		// After Return the letters rest half a letter high, all to the hero's right, and "cat"
		// replaces "tac" as the read word.
		Assert.All(UnityEngine.Object.FindObjectsOfType<LetterBehaviour>(), l => Assert.Equal(Scenes.LetterHeight / 2f, l.transform.position.y, 0.01f));
		Assert.True(UnityEngine.Object.FindObjectsOfType<Letter>().All(l => l.transform.position.x > World.hero.transform.position.x));
		Assert.Equal(new[] { "cat" }, WordCraft.horizontalWordCrafts);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J17_CancelPutsTheLettersBack()
	{
		StartBeside(Scenes.Letters("tac", new Vector3(0.5f, 0f, 0f)));
		Vector3[] before = UnityEngine.Object.FindObjectsOfType<LetterBehaviour>().Select(l => l.transform.position).ToArray();
		Key(KeyCode.Return);
		// One move right takes t past a, giving atc; Escape then discards that order.
		Move(KeyCode.RightArrow);
		Assert.Equal("atc", Row(true));
		Key(KeyCode.Escape);
		Player.Wait(1f);

		Assert.Empty(Copies());
		Assert.Equal(1f, Time.timeScale);
		Assert.False(HeroController.heroIsScrambling);
		Assert.Equal(before, UnityEngine.Object.FindObjectsOfType<LetterBehaviour>().Select(l => l.transform.position));
		// The restored letters must be back at their old positions and dynamic again.
		Assert.True(UnityEngine.Object.FindObjectsOfType<LetterBehaviour>().All(l => !l.thisRigisbody2D.isKinematic));
		Assert.Equal(new[] { "tac" }, WordCraft.horizontalWordCrafts);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J17_ScramblingNeedsTwoLettersBesideTheHero()
	{
		// At the start neither word is close enough to scramble, so Return changes nothing.
		StartBeside(Scenes.Letters("a", new Vector3(-1.5f, 0f, 0f)), Scenes.Letters("ox", new Vector3(4f, 0f, 0f)));
		Assert.False(HeroController.scrambleIsPossible);
		Key(KeyCode.Return);
		Assert.False(HeroController.heroIsScrambling);
		Assert.Empty(Copies());

		// Walking right for 0.9 seconds brings the hero beside ox. The scramble then shows only
		// its two letters, without the a.
		Player.Hold(0.9f, KeyCode.RightArrow);
		Player.Wait(0.3f);
		Assert.True(HeroController.scrambleIsPossible);
		Key(KeyCode.Return);
		Assert.Equal("ox", Row(true));
	}

	[Fact]
	public void J17_DownAndUpMoveALetterBetweenTheRowsAndDownIsTheTutorialWord()
	{
		StartBeside(Scenes.Letters("dowsn", new Vector3(0.5f, 0f, 0f)));
		Key(KeyCode.Return);
		// Three Rights select s. A move down puts s in the lower row, leaving "down", which
		// TutorialWordScrambled recognises. A move up puts it back at index 2, giving doswn.
		Key(KeyCode.RightArrow);
		Key(KeyCode.RightArrow);
		Key(KeyCode.RightArrow);
		Move(KeyCode.DownArrow);
		Assert.Equal("down", Row(true));
		Assert.Equal("s", Row(false));
		Assert.True(WordScrambler.TutorialWordScrambled());
		Move(KeyCode.UpArrow);
		Assert.Equal("doswn", Row(true));
		Assert.Equal("", Row(false));
		Assert.False(WordScrambler.TutorialWordScrambled());
		Move(KeyCode.DownArrow);
		Key(KeyCode.Return);
		Player.Wait(1f);

		Assert.Equal(new[] { "down" }, WordCraft.horizontalWordCrafts);
		// The lower row's s is placed after the word, so the letters spell downs left to right,
		// but only "down" is read as a word.
		Assert.Equal("downs", Word());
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J17_NineLettersStartInTwoRowsAndAFullRowPushesALetterDown()
	{
		StartBeside(Scenes.Letters("abcdefghijk", new Vector3(0.5f, 0f, 0f)));
		Key(KeyCode.Return);
		// Eleven letters start as eight in the upper row and three in the lower.
		Assert.Equal("abcdefgh", Row(true));
		Assert.Equal("ijk", Row(false));
		for (int i = 0; i < 3; i++)
		{
			Key(KeyCode.DownArrow);
			Move(KeyCode.UpArrow);
		}

		// Three moves up alone would give 11 and 0. The 10 and 1 found show that a full row sent a
		// letter back down.
		Assert.Equal(10, Row(true).Length);
		Assert.Equal(1, Row(false).Length);
		Player.AssertNoExceptions();
	}
}
