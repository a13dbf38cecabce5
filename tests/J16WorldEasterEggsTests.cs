/*
 * Checks that WorldEasterEggs starts an effect for each recognised word, and removes it or
 * switches it off when the word breaks or the hero respawns. Levels here start at x = 30, with the
 * door at x = 60. Words are broken by shifting their last letter 3 units right. Effects are
 * counted by numbered egg prefab, found as every live Transform with that prefab's clone name.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class J16WorldEasterEggsTests
{
	static void StartWith(params GameObject[][] words)
	{
		Player.StartFirstLevel(() => Scenes.Segment(Scenes.LevelBase(0, new Vector3(30f, 0f, 0f)), 0, new Vector3(30f, 0f, 0f),
			words, new[] { Scenes.Asset("door", "open", new Vector3(60f, 0f, 0f)) }));
	}

	static Letter LetterOf(string word, int index)
	{
		return WordCraft.horizontalWordsLetters[WordCraft.horizontalWordCrafts.IndexOf(word)][index];
	}

	static void Break(params string[] words)
	{
		foreach (string word in words)
			LetterOf(word, word.Length - 1).masterTransform.position += new Vector3(3f, 0f, 0f);
		Engine.RunSeconds(0.5f);
	}

	static GameObject[] Eggs(int prefabIndex)
	{
		// ToString("00") pads the index, so 6 matches "easter egg 06(Clone)".
		return Object.FindObjectsOfType<Transform>().Where(t => t.name == "easter egg " + prefabIndex.ToString("00") + "(Clone)").Select(t => t.gameObject).ToArray();
	}

	[Fact]
	public void J16_MeteorFallsAndGooHoldsItsLettersUntilTheWordBreaks()
	{
		Player.ResumeAt(0, 2);
		// Chapter 0 segment 2 already holds goo and a meteor from egg prefab 6. Single throws
		// unless there is exactly one.
		SimpleMovement meteor = Eggs(6).Single().GetComponentInChildren<SimpleMovement>();
		LetterBehaviour[] goo = Enumerable.Range(0, 3).Select(i => LetterOf("goo", i).letterBehaviour).ToArray();
		float height = meteor.transform.position.y;
		Engine.RunSeconds(0.5f);
		// In half a second the meteor drops between 12.5 and 15 units.
		Assert.InRange(meteor.transform.position.y, height - 15f, height - 12.5f);
		Assert.All(goo, l => Assert.True(l.letterIsPartOfGoo && l.thisRigisbody2D.fixedAngle));

		Break("goo");

		Assert.All(goo, l => Assert.False(l.letterIsPartOfGoo || l.thisRigisbody2D.fixedAngle));
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J16_APenTrailRidesItsEndLettersUntilTheWordBreaks()
	{
		StartWith(Scenes.Letters("pen", new Vector3(4f, 0f, 0f)));
		GameObject[] trails = Eggs(0);
		// Prefab 0 puts one trail on each end letter of "pen", the first and the third.
		Assert.Equal(new[] { LetterOf("pen", 0).transform, LetterOf("pen", 2).transform }, trails.Select(t => t.transform.parent));

		Break("pen");

		// t == null is Unity's check for a destroyed object: breaking the word destroys both
		// trails.
		Assert.All(trails, t => Assert.True(t == null));
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J16_EachKindOfEffectStartsWithItsWordAndStopsWhenItBreaks()
	{
		string[] words = { "air", "rasp", "rave", "wasp", "hostel", "ivy", "rip" };
		float x = -48f;
		// x starts at -48 and grows by 5 plus 1.2 per letter before each word is placed. So "air"
		// goes to x = -39.4 and "rasp" to x = -29.6, and the seven words never touch one another.
		StartWith(words.Select(w => Scenes.Letters(w, new Vector3(x += 5f + w.Length * 1.2f, 0f, 0f))).ToArray());
		Assert.Equal(words.OrderBy(w => w), WordCraft.horizontalWordCrafts.OrderBy(w => w));
		Assert.Equal(LetterOf("air", 2).transform, Eggs(1).Single().transform.parent);
		Assert.Equal(2, Eggs(2).Length);
		Assert.Equal(LetterOf("rave", 2).transform, Eggs(4).Single().transform.parent);
		Assert.Single(Eggs(5));
		Assert.Single(Eggs(12));
		Assert.Equal(12, Eggs(23).Length);
		Assert.All(Eggs(23), e => Assert.Contains(e.transform.parent, Enumerable.Range(0, 3).Select(i => LetterOf("ivy", i).masterTransform)));
		Letter[] hostel = Enumerable.Range(0, 6).Select(i => LetterOf("hostel", i)).ToArray();
		Assert.All(hostel, l => Assert.True(l.animator.GetBool("easterEgg_word_craft")));
		// Animators of prefabs 4 and 23 are collected before the break, because those eggs stay
		// and are switched off. Eggs of prefabs 1, 2 and 5 are removed instead.
		Animator[] offAnimators = new[] { 4, 23 }.SelectMany(Eggs).Select(e => e.GetComponentInChildren<Animator>()).ToArray();

		Break(words);
		// Two seconds beyond Break's half second give the effects time to stop.
		Engine.RunSeconds(2f);

		Assert.All(offAnimators, a => Assert.True(a.GetBool("off")));
		Assert.All(new[] { 1, 2, 5 }, i => Assert.Empty(Eggs(i)));
		Assert.All(hostel, l => Assert.False(l.animator.GetBool("easterEgg_word_craft")));
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J16_TheHeroRespawnClearsTheEasterEggs()
	{
		StartWith(Scenes.Letters("goo", new Vector3(4f, 0f, 0f)), Scenes.Letters("old", new Vector3(10f, 0f, 0f)));
		WorldEasterEggs eggs = WordCraft.worldEasterEggsScript;
		// The list at index 21 is kept from before the death so it can be told apart from the list
		// refilled after the respawn.
		Letter[] goo = eggs.letterLists[21];
		Assert.True(Camera.main.GetComponent<NoiseEffect>().enabled);

		// Fires the HeroDied animation event on the hero's sprites; 4 seconds cover the respawn.
		Engine.AnimationEvent(World.hero.transform.Find("heroSprites").gameObject, "HeroDied");
		Engine.RunSeconds(4f);

		// The old letters are destroyed and the list is refilled with new goo letters. Only word
		// position key 6 remains.
		Assert.All(goo, l => Assert.True(l == null));
		Assert.All(eggs.letterLists[21], l => Assert.True(l != null && l.letterBehaviour.letterIsPartOfGoo));
		Assert.Equal(new[] { 6 }, eggs.wordPosition.Keys);
		Player.AssertNoExceptions();
	}
}
