/*
 * Follows letters through trap deaths and throws. In the (0, 4) level, a letter pushed into the
 * trap is destroyed without killing the hero. It is replaced by a fresh grounded "t" at its spawn
 * x. In (0, 2), the word "sun" thrown by an animation event leaves the crafted words and segment
 * letters and ends beyond x 35.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J12LettersTests
{
	static LetterBehaviour LetterOf(string word, int index)
	{
		// Both static lists are read at the same index, so each word's letter list sits at its
		// word's position.
		return WordCraft.horizontalWordsLetters[WordCraft.horizontalWordCrafts.IndexOf(word)][index].letterBehaviour;
	}

	[Fact]
	public void J12_ALetterPushedIntoTheTrapDiesAndRespawnsFromItsPrefab()
	{
		Player.ResumeAt(0, 4);
		World world = World.Instance;
		GameObject letter = world.spawnObjects[0];
		LetterBehaviour t = letter.GetComponentInChildren<LetterBehaviour>();
		Assert.True(t.letterIsGrounded);
		Player.Hold(0.4f, KeyCode.RightArrow);
		// A step right with UpArrow starts a lift, and the further hold carries the hero onward
		// toward the trap.
		Player.Press(KeyCode.RightArrow, KeyCode.UpArrow);
		Player.Hold(2.3f, KeyCode.RightArrow);
		Engine.RunSeconds(0.5f);

		Assert.True(t.letterDestroyed);
		Assert.False(HeroController.heroDied);
		Engine.RunSeconds(2.5f);
		Assert.True(letter == null);
		LetterBehaviour respawned = world.spawnObjects[0].GetComponentInChildren<LetterBehaviour>();
		Assert.Equal("t", respawned.letterScript.thisLetter);
		Assert.True(respawned.letterIsGrounded);
		Assert.Equal(world.spawnPositions[0].position.x, respawned.transform.position.x, 0.01f);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J12_AThrownWordFliesOffScreen()
	{
		Player.ResumeAt(0, 2);
		LetterBehaviour[] sun = Enumerable.Range(0, 3).Select(i => LetterOf("sun", i)).ToArray();

		Engine.AnimationEvent(sun[1].gameObject, "ThrowLetterRight");
		Engine.RunSeconds(1.5f);

		Assert.DoesNotContain("sun", WordCraft.horizontalWordCrafts);
		Assert.All(sun, l => Assert.Equal(0, WordCraft.segmentLetters.Count(t => t == l.letterScript.transform)));
		Assert.All(sun, l => Assert.True(l.transform.position.x > 35f));
		Player.AssertNoExceptions();
	}
}
