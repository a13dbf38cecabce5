/*
 * Plays the prologue intro from START. The hero begins as a JustHead that ignores input until the
 * intro clip ends. It then rolls under player control until it reaches the body and a
 * HeroController takes over. The assembled hero frees its movement, physics and jump in timed
 * stages. StartIntro and RollToBody are shared stages, and RollToBody must run after StartIntro.
 */
using System;
using UnityEngine;
using Xunit;

public class J09IntroTests
{
	/// <summary>
	/// This is the x where the assembled hero ends up: IntroBody past the start of segment (0, 0).
	/// </summary>
	static readonly float Body = Scenes.SegmentX(0, 0) + Scenes.IntroBody;

	/// <summary>START plays the prologue's intro: its clip drops the head, which lands against the head braker.</summary>
	static JustHead StartIntro()
	{
		Player.StartFirstLevel();
		Player.Wait(1.5f);
		return World.hero.GetComponent<JustHead>();
	}

	/// <summary>Once the head has fallen off the dump, the player rolls it right until the hero takes over.</summary>
	static HeroController RollToBody()
	{
		Player.Wait(3f);
		Input.SetKeys(KeyCode.RightArrow);
		// Rolls right for at most 300 frames, stopping as soon as the hero object has a
		// HeroController. The keys are then released so later waits start from rest.
		for (int i = 0; i < 300 && !World.hero.GetComponent<HeroController>(); i++)
			Engine.RunFrame();
		Input.SetKeys();
		return World.hero.GetComponent<HeroController>();
	}

	[Fact]
	public void J09_TheHeadRollsToItsBodyAndTheHeroAssembles()
	{
		JustHead head = StartIntro();
		GameObject body = GameObject.FindWithTag("body_e");
		Assert.Equal(2, UnityEngine.Object.FindObjectOfType<IntroSecuence>().letterParent.childCount);
		Assert.True(World.playingIntro);

		HeroController hero = RollToBody();
		Assert.False(World.playingIntro);
		Assert.False(body.activeSelf);
		Assert.Same(World.hero.transform, CameraFollow.hero);
		Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
		Assert.True(hero.heroAssembling && hero.blockMovent);
		Player.Wait(4f);

		Assert.Equal(Body, hero.transform.position.x, 2);
		Assert.True(head == null && body == null);
		Assert.True(World.completeHero);
		Player.Hold(0.5f, KeyCode.RightArrow);
		Assert.True(hero.transform.position.x > Body + 2f);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J09_TheHeadWaitsForTheEndOfTheIntroClipAndRollsBothWays()
	{
		JustHead head = StartIntro();
		float x = head.transform.position.x;
		Player.Hold(0.5f, KeyCode.LeftArrow);
		// The clip is still playing, so half a second of LeftArrow leaves the head where it was.
		Assert.Equal(x, head.transform.position.x);
		Assert.True(World.playingIntro);

		Player.Wait(2f);
		Player.Hold(0.5f, KeyCode.LeftArrow);
		// After the clip, half a second of LeftArrow moves the head about 2.5 units. The same time
		// to the right brings it back to x, so it rolls at one speed both ways.
		Assert.Equal(x - 2.5f, head.transform.position.x, 1);
		Assert.False(World.playingIntro);
		Player.Hold(0.5f, KeyCode.RightArrow);
		Assert.Equal(x, head.transform.position.x, 1);
	}

	[Fact]
	public void J09_EachAssemblyStageFreesMoreOfTheHero()
	{
		StartIntro();
		HeroController hero = RollToBody();
		Assert.True(hero.blockMovent && hero.blockJump && hero.thisRigidBody.isKinematic);

		// After about 1.45 s head_body is set and movement is free, but the body stays kinematic
		// until 0.2 s later. head_body_feet follows, yet jumping waits for completeHero a second
		// after that.
		Player.Wait(1.45f);
		Assert.True(hero.animator.GetBool("head_body"));
		Assert.False(hero.blockMovent);
		Assert.True(hero.thisRigidBody.isKinematic);
		Player.Wait(0.2f);
		Assert.False(hero.thisRigidBody.isKinematic);
		Player.Wait(1f);
		Assert.True(hero.animator.GetBool("head_body_feet"));
		Player.Press(KeyCode.UpArrow);
		Assert.False(hero.jump);
		Assert.False(World.completeHero);

		Player.Wait(1f);
		Assert.True(World.completeHero);
		Player.Press(KeyCode.UpArrow);
		Assert.True(hero.jump);
		Player.AssertNoExceptions();
	}
}
