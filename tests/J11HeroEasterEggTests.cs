/*
 * Checks hero reactions to words. Crafting "gap" in the (0, 3) level plays reaction 7, which
 * blocks jumping and walking until the index returns to -1. A "fat" word transforms the hero; its
 * reactions either free the hero afterwards or fade the transform layer until a reset event. Walks
 * is the shared probe: it waits 0.2 s, then reports whether 0.3 s of LeftArrow moves the hero more
 * than a unit.
 */
using System;
using UnityEngine;
using Xunit;

public class J11HeroEasterEggTests
{
	/// <summary>A level with the given word crafted beside the hero at x 0.</summary>
	static HeroController StartWithWord(string word)
	{
		Player.StartFirstLevel(() => Scenes.Segment(Scenes.LevelBase(0, Vector3.zero), 0, Vector3.zero,
			new[] { Scenes.Letters(word, new Vector3(2f, 0f, 0f)) }, new[] { Scenes.Asset("door", "open", new Vector3(40f, 0f, 0f)) }));
		return World.myHeroController;
	}

	static bool Walks(HeroController hero)
	{
		Engine.RunSeconds(0.2f);
		float x = hero.transform.position.x;
		Player.Hold(0.3f, KeyCode.LeftArrow);
		return hero.transform.position.x < x - 1f;
	}

	[Fact]
	public void J11_TheHeroPushesTheGToApAndTheReactionOfGapPlaysThenFreesHim()
	{
		Player.ResumeAt(0, 3);
		HeroController hero = World.myHeroController;
		Player.Hold(1f, KeyCode.RightArrow);
		Engine.RunSeconds(0.5f);
		Assert.Contains("gap", WordCraft.horizontalWordCrafts);
		Assert.Equal(7, hero.animator.GetInteger("easter_egg_reaction_index"));
		Assert.True(hero.blockJump);
		Assert.False(Walks(hero));

		Engine.RunSeconds(4f);
		Assert.Equal(-1, hero.animator.GetInteger("easter_egg_reaction_index"));
		Assert.True(Walks(hero));
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J11_FatTransformsTheHeroAndItsFirstReactionFreesItAfterwards()
	{
		HeroController hero = StartWithWord("fat");
		HeroEasterEggs eggs = World.myHeroEasterEggs;
		Assert.Equal(0, hero.animator.GetInteger("transform_index"));
		Assert.Equal(0, eggs.heroTransformsIndex);

		// The first reaction sets play_transform_reaction and holds the hero; 2.5 s later walking
		// works again.
		eggs.PlayFirstReaction();
		Assert.True(hero.animator.GetBool("play_transform_reaction"));
		Assert.False(Walks(hero));
		Engine.RunSeconds(2.5f);
		Assert.True(Walks(hero));
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J11_AReactionOfTheFatHeroFadesTheTransformLayerUntilItEnds()
	{
		HeroController hero = StartWithWord("fat");
		// With the fat transform, layer 1 starts at weight 1. PlayReaction(4) fades it to 0.3–0.5
		// after 0.2 s and to 0 by 0.5 s.
		Assert.Equal(1f, hero.animator.GetLayerWeight(1));
		World.myHeroEasterEggs.PlayReaction(4);
		Engine.RunSeconds(0.2f);
		Assert.InRange(hero.animator.GetLayerWeight(1), 0.3f, 0.5f);
		Engine.RunSeconds(0.3f);
		Assert.Equal(0f, hero.animator.GetLayerWeight(1));

		// ResetAllEasterEggBlocks restores the weight to 1 within 0.4 s.
		Engine.AnimationEvent(hero.animator.gameObject, "ResetAllEasterEggBlocks");
		Engine.RunSeconds(0.4f);
		Assert.Equal(1f, hero.animator.GetLayerWeight(1));
	}
}
