/*
 * Checks press walls. A closing press crushes a letter and the hero caught between its walls,
 * while a formed solid word is parented to a wall and carried along instead. The walls are the
 * press's first two children, moved toward each other frame by frame; the 1 subtracted from the
 * distance between their centres is what leaves the gap between their faces. For example, centres
 * 8 apart and a gap of 5 shrink by 0.1 a frame, so the loop stops after about 20 frames.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class J20PressWallsTests
{
	// the walls close in by 0.05 a frame each until their inner faces are the gap apart
	static void Close(SolidWalls walls, float gap)
	{
		Transform left = walls.transform.GetChild(0), right = walls.transform.GetChild(1);
		while (right.position.x - left.position.x - 1f > gap)
		{
			left.position += new Vector3(0.05f, 0f, 0f);
			right.position -= new Vector3(0.05f, 0f, 0f);
			Engine.RunFrame();
		}
	}

	[Fact]
	public void J20_TheClosingPressCrushesItsLetterAndTheHeroWhoJumpedIn()
	{
		Player.ResumeAt(0, 8);
		// Chapter 0 segment 8 starts with the press's letter already destroyed and playing its
		// press animation.
		LetterBehaviour letter = World.Instance.spawnObjects[0].GetComponentInChildren<LetterBehaviour>();
		Assert.True(letter.letterDestroyed);
		Assert.True(letter.GetComponent<Animator>().GetBool("press"));
		Player.Wait(1.5f);
		Player.Hold(0.9f, KeyCode.RightArrow);
		// Right and Up together make the jump into the press; right after landing the hero is
		// still alive.
		Player.Press(KeyCode.RightArrow, KeyCode.UpArrow);
		Player.Hold(0.6f, KeyCode.RightArrow);
		Assert.False(HeroController.heroDied);
		Player.Wait(4f);

		Assert.True(HeroController.heroDied);
		// Four seconds later the hero has died, with death index 6.
		Assert.Equal(6, World.hero.GetComponent<HeroController>().animator.GetInteger("death_index"));
		Player.AssertNoExceptions();
	}

	[Fact]
	// the word switches its asset on: its letters then carry the asset's index, which PressWallsCheck reads the word by
	public void J20_ASolidWordIsParentedToAWallAndCarriedNotCrushed()
	{
		SolidWalls press = null;
		Player.StartFirstLevel(() =>
		{
			GameObject world = Scenes.LevelBase(0, Vector3.zero);
			Scenes.Segment(world, 0, Vector3.zero, new[] { Scenes.Letters("solid", new Vector3(10f, 0f, 0f)) },
				new[] { Scenes.Asset("solid walls", "solid", new Vector3(13f, 5f, 0f)) });
			// The press is centred at x = 13 over the word at x = 10, and the solid walls asset
			// sits at (13, 5).
			press = Scenes.PressWalls(new Vector3(13f, 0f, 0f), 8f);
		});
		Engine.RunSeconds(0.5f);
		Assert.Contains("solid", WordCraft.horizontalWordCrafts);
		Letter[] letters = WordCraft.horizontalWordsLetters[WordCraft.horizontalWordCrafts.IndexOf("solid")].ToArray();
		float wordWidth = letters.Max(l => l.masterTransform.position.x) - letters.Min(l => l.masterTransform.position.x);
		// The walls close to 0.85 beyond the span between the word's outer letter centres.
		Close(press, wordWidth + 0.85f);
		float[] before = letters.Select(l => l.masterTransform.position.x).ToArray();
		// 40 frames of 0.05 move the press 2 units left. Every letter must move within 0.05 of
		// that distance, share one parent tagged wall_press, and survive.
		for (int frame = 0; frame < 40; frame++)
		{
			press.transform.position -= new Vector3(0.05f, 0f, 0f);
			Engine.RunFrame();
		}

		Assert.All(letters, l => Assert.False(l.letterBehaviour.letterDestroyed));
		Assert.Equal("wall_press", letters.Select(l => l.masterTransform.parent).Distinct().Single().tag);
		Assert.All(letters.Select((l, i) => l.masterTransform.position.x - before[i]), moved => Assert.InRange(moved, -2.05f, -1.95f));
		Player.AssertNoExceptions();
	}
}
