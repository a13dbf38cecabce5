using System;
using UnityEngine;
using Xunit;

public class J09IntroTests
{
	static readonly string[] AssemblyEvents = { "SwitchToBodyAndHead", "HeroAssembled", "SwitchToHeadBodyFeet", "SwitchToCompleteHero" };

	/// <summary>The prologue from START: its clip drops the head, which lands against the head braker.</summary>
	static JustHead StartIntro()
	{
		Player.StartFirstLevel(() => Scenes.Intro(new Vector3(6f, 0f, 0f)));
		Engine.AnimationEvent(UnityEngine.Object.FindObjectOfType<IntroSecuence>().gameObject, "InstantiateStuff");
		Engine.RunSeconds(2.5f);
		return World.hero.GetComponent<JustHead>();
	}

	static HeroController RollToBody(JustHead head)
	{
		head.fallingOfDump = false;
		Player.Hold(2f, KeyCode.RightArrow);
		return World.hero.GetComponent<HeroController>();
	}

	[Fact]
	public void J09_TheHeadRollsToItsBodyAndTheHeroAssembles()
	{
		JustHead head = StartIntro();
		GameObject body = GameObject.FindWithTag("body_e");
		Assert.Equal(2, UnityEngine.Object.FindObjectOfType<IntroSecuence>().letterParent.childCount);
		Assert.True(World.playingIntro);

		HeroController hero = RollToBody(head);
		Assert.False(World.playingIntro);
		Assert.True(head == null);
		Assert.False(body.activeSelf);
		Assert.Same(World.hero.transform, CameraFollow.hero);
		Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
		Assert.True(hero.heroAssembling && hero.blockMovent && hero.animator.GetBool("getBody"));
		HeroHead heroHead = hero.heroHead.GetComponent<HeroHead>();
		for (int i = 1; i <= 10; i++)
		{
			heroHead.heroLerpIndex = i / 10f; // the getBody clip's curve
			Engine.RunFrame();
		}
		Assert.Equal(6f, hero.transform.position.x, 2);
		foreach (string name in AssemblyEvents)
			Engine.AnimationEvent(hero.animator.gameObject, name);
		Engine.RunSeconds(2.5f);

		Assert.True(body == null);
		Assert.True(World.completeHero);
		Player.Hold(0.5f, KeyCode.RightArrow);
		Assert.True(hero.transform.position.x > 8f);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J09_TheHeadWaitsForTheEndOfTheIntroClipAndRollsBothWays()
	{
		JustHead head = StartIntro();
		float x = head.transform.position.x;
		Player.Hold(0.5f, KeyCode.LeftArrow);
		Assert.Equal(x, head.transform.position.x);
		Assert.True(World.playingIntro);

		head.fallingOfDump = false;
		Player.Hold(0.5f, KeyCode.LeftArrow);
		Assert.Equal(x - 2.5f, head.transform.position.x, 1);
		Assert.False(World.playingIntro);
		Player.Hold(0.5f, KeyCode.RightArrow);
		Assert.Equal(x, head.transform.position.x, 1);
	}

	[Fact]
	public void J09_EachAssemblyStageFreesMoreOfTheHero()
	{
		HeroController hero = RollToBody(StartIntro());
		GameObject sprites = hero.animator.gameObject;
		Assert.True(hero.blockMovent && hero.blockJump && hero.thisRigidBody.isKinematic);

		Engine.AnimationEvent(sprites, "SwitchToBodyAndHead");
		Assert.True(hero.animator.GetBool("head_body"));
		Assert.False(hero.blockMovent);
		Assert.True(hero.thisRigidBody.isKinematic);
		Engine.AnimationEvent(sprites, "HeroAssembled");
		Engine.RunFrame();
		Assert.False(hero.thisRigidBody.isKinematic);
		Engine.AnimationEvent(sprites, "SwitchToHeadBodyFeet");
		Assert.True(hero.animator.GetBool("head_body_feet"));
		Engine.RunSeconds(0.5f);
		Player.Press(KeyCode.UpArrow);
		Assert.False(hero.jump);
		Assert.False(World.completeHero);

		Engine.AnimationEvent(sprites, "SwitchToCompleteHero");
		Assert.True(World.completeHero);
		Player.Press(KeyCode.UpArrow);
		Assert.True(hero.jump);
		Player.AssertNoExceptions();
	}
}
