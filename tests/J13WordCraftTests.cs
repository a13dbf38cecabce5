/*
 * Checks how WordCraft reads horizontal letter rows as words. An asset built by Scenes.Asset(name,
 * word, position) gets an animator bool named after its word, which a crafted word sets. A broken
 * word clears it, and an out-of-range word sets to_far on its letters. Dictionary words are saved
 * to FoundWords and shown. Gaps, heights and inactive letters decide what joins a word.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class J13WordCraftTests
{
	/// <summary>
	/// Each word entry is what Scenes.Letters builds; the assets come first because words is the
	/// params argument.
	/// </summary>
	static void StartWith(GameObject[] assets, params GameObject[][] words)
	{
		Player.StartFirstLevel(() => Scenes.Segment(Scenes.LevelBase(0, Vector3.zero), 0, Vector3.zero, words, assets));
	}

	static Animator AssetAnimator(string name)
	{
		// Assets are looked up by their "(Clone)" name, so each name is spawned only once per
		// level.
		return GameObject.Find(name + "(Clone)").GetComponent<Animator>();
	}

	static Letter LetterOf(string word, int index)
	{
		return WordCraft.horizontalWordsLetters[WordCraft.horizontalWordCrafts.IndexOf(word)][index];
	}

	[Fact]
	public void J13_TheHeroPushesTheOToPenAndTheDoorSwitchesOn()
	{
		Player.ResumeAt(0, 2);
		Assert.False(AssetAnimator("door").GetBool("open"));
		Player.Hold(1f, KeyCode.RightArrow);
		Engine.RunSeconds(0.5f);

		Assert.Contains("open", WordCraft.horizontalWordCrafts);
		Assert.True(AssetAnimator("door").GetBool("open"));
		Assert.True(LetterOf("open", 3).animator.GetBool("activate"));
		Assert.True(WordCraft.wcActivated[0]);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J13_AWordOutOfRangeIsTooFarAndABrokenWordSwitchesItsAssetOff()
	{
		StartWith(new[] { Scenes.Asset("door", "open", new Vector3(40f, 0f, 0f)), Scenes.Asset("lamp", "on", new Vector3(25f, 0f, 0f)) },
			Scenes.Letters("open", new Vector3(2f, 0f, 0f)), Scenes.Letters("on", new Vector3(12f, 0f, 0f)));

		// "open" at x 2 is too far from its door at 40, so its letters show to_far and the door
		// stays shut. "on" at 12 turns the lamp at 25 on.
		Assert.False(AssetAnimator("door").GetBool("open"));
		Assert.True(LetterOf("open", 0).animator.GetBool("to_far"));
		Assert.True(AssetAnimator("lamp").GetBool("on"));
		WordCraft.RemoveWcWordFromWc("open");
		// Moving the second letter of "on" 3 units right splits the row, so the word drops out and
		// the lamp turns off.
		LetterOf("on", 1).masterTransform.position += new Vector3(3f, 0f, 0f);
		Engine.RunSeconds(0.5f);

		Assert.DoesNotContain("on", WordCraft.horizontalWordCrafts);
		Assert.False(AssetAnimator("lamp").GetBool("on"));
		Assert.False(WordCraft.wcActivated[1]);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J13_ANewDictionaryWordIsFoundAndShownANonWordIsNot()
	{
		StartWith(new[] { Scenes.Asset("door", "open", new Vector3(40f, 0f, 0f)) },
			Scenes.Letters("qz", new Vector3(-6f, 0f, 0f)), Scenes.Letters("x", new Vector3(-3f, 0f, 0f)),
			Scenes.Letters("c", new Vector3(1.5f, 0f, 0f)), Scenes.Letters("at", new Vector3(4f, 0f, 0f)));
		Assert.Empty(SaveGameWrapper.getInstance().GetDictionary("FoundWords"));
		// The hero pushes c into "at", then walks left and pushes x against "qz". Both rows craft,
		// but only "cat" goes into FoundWords, and "CAT" is the only non-empty text shown.
		Player.Hold(1f, KeyCode.RightArrow);
		Player.Hold(2f, KeyCode.LeftArrow);
		Engine.RunSeconds(0.5f);

		Assert.Equal(new[] { "qzx", "cat" }, WordCraft.horizontalWordCrafts);
		Assert.Equal(new[] { "cat" }, SaveGameWrapper.getInstance().GetDictionary("FoundWords").Keys);
		Assert.Equal(new[] { "CAT", "" }, UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>().Select(t => t.text ?? "").Distinct().OrderByDescending(t => t));
	}

	[Fact]
	public void J13_LettersJoinInRowsWithGapsUnderTheTriggerMargin()
	{
		Player.StartFirstLevel(() =>
		{
			GameObject world = Scenes.LevelBase(0, Vector3.zero);
			// The raised ground keeps "s" 3 units above "up", so the two do not join. With the
			// last argument at 0.4 "it" stays apart, while at 0.3 "on" joins.
			Scenes.Ground(new Vector3(4.3f, 3f, 0f), 2f);
			Scenes.Segment(world, 0, Vector3.zero, new[]
			{
				Scenes.Letters("up", new Vector3(2f, 0f, 0f)), Scenes.Letters("s", new Vector3(4.4f, 3f, 0f)),
				Scenes.Letters("it", new Vector3(8f, 0f, 0f), 0.4f), Scenes.Letters("on", new Vector3(12f, 0f, 0f), 0.3f),
			}, new[] { Scenes.Asset("door", "open", new Vector3(40f, 0f, 0f)) });
		});

		Assert.Equal(new[] { "on", "up" }, WordCraft.horizontalWordCrafts.OrderBy(w => w));
	}

	[Fact]
	public void J13_AnInactiveLetterIsLeftOutOfItsWord()
	{
		StartWith(new[] { Scenes.Asset("door", "open", new Vector3(16f, 0f, 0f)) }, Scenes.Letters("open", new Vector3(4f, 0f, 0f)));
		Assert.True(AssetAnimator("door").GetBool("open"));
		// Turning off the last letter leaves "ope", which no longer matches the door's word, so
		// the door closes.
		LetterOf("open", 3).letterActive = false;
		Engine.RunSeconds(0.5f);

		Assert.Contains("ope", WordCraft.horizontalWordCrafts);
		Assert.False(AssetAnimator("door").GetBool("open"));
	}
}
