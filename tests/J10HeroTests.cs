/*
 * Builds a small first level with the hero at x 0, optional letter rows and an "open" door at x
 * 40. It then checks HeroController behaviour: jumping, pushing, lifting, throwing and dropping
 * letters, facing, animation-event blocks, footstep sounds, curve-driven collider sizes, and spike
 * deaths. Event fires a named event on the Animator child as a clip would, so the hero's state can
 * be stepped without playing clips.
 */
using System;
using UnityEngine;
using Xunit;

public class J10HeroTests
{
	/// <summary>A level with the hero at x 0 and the given letters; returns the hero.</summary>
	static HeroController StartWith(params GameObject[][] letters)
	{
		// Every level built here gets the door at x 40, well away from the letters placed near the
		// hero.
		Player.StartFirstLevel(() => Scenes.Segment(Scenes.LevelBase(0, Vector3.zero), 0, Vector3.zero, letters,
			new[] { Scenes.Asset("door", "open", new Vector3(40f, 0f, 0f)) }));
		return World.myHeroController;
	}

	/// <summary>An event of the hero's animation clips, on the child with the Animator.</summary>
	static void Event(string name, object argument = null)
	{
		Engine.AnimationEvent(World.myHeroController.animator.gameObject, name, argument);
	}

	static Transform Letter(int index)
	{
		// Returns the first child of the spawned object; positions are read from it, not from the
		// spawn root.
		return World.Instance.spawnObjects[index].transform.GetChild(0);
	}

	// the lift clip takes the letter up and ends
	static void Lift()
	{
		Player.Press(KeyCode.UpArrow);
		Engine.RunSeconds(0.6f);
	}

	[Fact]
	public void J10_TheHeroJumpsPushesLiftsThrowsAndDropsALetter()
	{
		HeroController hero = StartWith(Scenes.Letters("a", new Vector3(2f, 0f, 0f)));
		Transform a = Letter(0);
		Player.Press(KeyCode.UpArrow);
		Engine.RunSeconds(0.2f);
		Assert.True(hero.transform.position.y > 1.5f);
		Engine.RunSeconds(1f);

		Input.SetKeys(KeyCode.RightArrow);
		Engine.RunSeconds(0.4f);
		// Walking into the letter for 0.4 s sets pushLetter. After a further 0.5 s and a release
		// (Press with no key), the letter is past x 4.
		Assert.True(hero.pushLetter);
		Engine.RunSeconds(0.5f);
		Player.Press();
		Assert.True(a.position.x > 4f);
		Lift();
		Assert.True(hero.letterLifted);
		Assert.True(a.position.y > 2.5f);
		// Space while lifting starts the throw. A second later the letter is no longer lifted,
		// "throw" is cleared, and the letter lies more than 3 units ahead.
		Player.Press(KeyCode.Space);
		Assert.True(hero.throwing);
		Engine.RunSeconds(1f);
		Assert.False(hero.letterLifted);
		Assert.False(hero.animator.GetBool("throw"));
		Assert.True(a.position.x > hero.transform.position.x + 3f);
		// the thrown letter has come to rest
		float x = a.position.x;
		Engine.RunSeconds(0.5f);
		Assert.Equal(x, a.position.x, 2);

		Player.Hold(1.5f, KeyCode.RightArrow);
		Lift();
		// DownArrow while lifting sets the letter down: it rests at half LetterHeight, 0.5 to 2
		// units in front of the hero.
		Player.Press(KeyCode.DownArrow);
		Engine.RunSeconds(1f);
		Assert.False(hero.letterLifted);
		Assert.Equal(Scenes.LetterHeight / 2f, a.position.y, 1);
		Assert.InRange(a.position.x - hero.transform.position.x, 0.5f, 2f);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J10_TheHeroJumpsFromTheGroundNotInTheAir()
	{
		HeroController hero = StartWith();
		Assert.True(hero.heroIsgrounded);
		Player.Press(KeyCode.UpArrow);
		Engine.RunSeconds(0.3f);
		Assert.False(hero.heroIsgrounded);
		float height = hero.transform.position.y;
		Player.Press(KeyCode.UpArrow);
		Engine.RunSeconds(0.3f);
		// A second UpArrow in mid-air gives no new lift: 0.3 s later the hero is lower than at the
		// press.
		Assert.True(hero.transform.position.y < height);
		Engine.RunSeconds(1f);
		Assert.True(hero.heroIsgrounded);
		Assert.False(hero.jump);
	}

	[Fact]
	public void J10_TheHeroFacesWhereItWalksAndThrowsThatWay()
	{
		HeroController hero = StartWith(Scenes.Letters("a", new Vector3(-3f, 0f, 0f)));
		Player.Hold(0.6f, KeyCode.LeftArrow);
		Assert.False(hero.facingRight);
		// Facing left is shown by a negative x scale on heroSprites.
		Assert.True(hero.heroSprites.localScale.x < 0f);
		Lift();
		Player.Press(KeyCode.Space);
		Engine.RunSeconds(1f);
		Assert.True(Letter(0).position.x < hero.transform.position.x - 3f);

		Player.Hold(0.1f, KeyCode.RightArrow);
		Assert.True(hero.facingRight);
		Assert.True(hero.heroSprites.localScale.x > 0f);

		// a held stick walks the hero as a held key does
		Input.SetJoystickNames("Wireless Controller");
		Input.SetAxis("PS4_HORIZONTAL", -1f);
		float x = hero.transform.position.x;
		Engine.RunSeconds(1f);
		Assert.False(hero.facingRight);
		Assert.True(hero.transform.position.x < x - 3f);
	}

	[Fact]
	public void J10_BlockEventsHoldTheHeroUntilTheirReleaseEvents()
	{
		HeroController hero = StartWith();
		// Each pair is a block event and its release. For both pairs the hero must not move while
		// blocked, and must move more than 1 unit once released.
		foreach (string[] events in new[] { new[] { "BlockHorizontalMovement", "ResetHorizontalMovement" }, new[] { "BlockMovement", "ResetBlockMovement" } })
		{
			Engine.RunSeconds(0.2f);
			Event(events[0]);
			float x = hero.transform.position.x;
			Player.Hold(0.3f, KeyCode.RightArrow);
			Assert.Equal(x, hero.transform.position.x);
			Event(events[1]);
			Player.Hold(0.3f, KeyCode.RightArrow);
			Assert.True(hero.transform.position.x > x + 1f);
		}
		Engine.RunSeconds(0.2f);
		Event("BlockMovement");
		Player.Press(KeyCode.UpArrow);
		Assert.False(hero.jump);

		hero.KnockBack(-4f, 1f);
		// Fired after a knock-back, this event sets blowToIdle and lets RightArrow move the hero
		// again.
		Event("RegainHeroMovementAfterBlow");
		Assert.True(hero.animator.GetBool("blowToIdle"));
		float before = hero.transform.position.x;
		Player.Hold(0.3f, KeyCode.RightArrow);
		Assert.True(hero.transform.position.x > before + 1f);
	}

	[Fact]
	public void J10_StepsAndLandingsSoundOfTheGroundMaterial()
	{
		HeroController hero = StartWith();
		// The ground gets a wood SoundMaterial, and one frame runs before any step events. Left
		// and right steps then draw from three clips each, and landing draws from four.
		GameObject.FindWithTag("ground").AddComponent<SoundMaterial>().thisMaterial = SoundMaterial.SoundMaterials.wood;
		Engine.RunFrame();
		AudioSource feet = hero.audioSources[0];
		Event("PlayFootStepsAudio_foot", "left");
		Assert.Contains(feet.clip.name, new[] { "footstep_48", "footstep_49", "footstep_50" });
		Assert.True(feet.isPlaying);
		Event("PlayFootStepsAudio_foot", "right");
		Assert.Contains(feet.clip.name, new[] { "footstep_51", "footstep_52", "footstep_53" });
		Event("PlayLandingSound");
		Assert.Contains(feet.clip.name, new[] { "hero_land_11", "hero_land_12", "hero_land_13", "hero_land_14" });

		Player.Press(KeyCode.UpArrow);
		// Once the hero has jumped, a step event must leave the cleared clip null.
		feet.clip = null;
		Event("PlayFootStepsAudio_foot", "left");
		Assert.Null(feet.clip);
	}

	[Fact]
	public void J10_LiftAndPushCurvesResizeTheBodyCollider()
	{
		HeroController hero = StartWith();
		HeroEvents events = hero.animator.GetComponent<HeroEvents>();
		// With changeLiftColliderSize on, liftColliderSizeIndex 1 gives a 0.7 by 0.681 collider
		// offset up 0.7. Index 0 gives 0.7 by 2.
		events.changeLiftColliderSize = true;
		events.liftColliderSizeIndex = 1f;
		Engine.RunFrame();
		Assert.Equal(new Vector2(0.7f, 0.681f), hero.bodyCollider.size);
		Assert.Equal(new Vector2(0f, 0.7f), hero.bodyCollider.offset);
		events.liftColliderSizeIndex = 0f;
		Engine.RunFrame();
		Assert.Equal(new Vector2(0.7f, 2f), hero.bodyCollider.size);

		events.changeLiftColliderSize = false;
		// After Flip(-1), the push size applies and the offset mirrors bodyColliderCenter's x, so
		// the collider stays on the side the hero faces.
		hero.Flip(-1f);
		events.changePushColliderSize = true;
		events.pushColliderSizeIndex = 1f;
		Engine.RunFrame();
		Assert.Equal(hero.bodyColliderPushSize, hero.bodyCollider.size);
		Assert.Equal(new Vector2(-hero.bodyColliderCenter.x, hero.bodyColliderCenter.y), hero.bodyCollider.offset);
	}

	[Fact]
	public void J10_SpikesKillTheHeroAndItsDeathClipTellsWorld()
	{
		HeroController hero = StartWith();
		GameObject spikes = new GameObject("spikes", typeof(BoxCollider2D));
		spikes.tag = "spikes_death";
		spikes.GetComponent<BoxCollider2D>().isTrigger = true;
		spikes.transform.position = new Vector3(2f, 0.5f, 0f);
		// Touching the trigger sets heroDied and death_index 0 at once. World.death turns true
		// only 1.5 s later, and a new hero replaces the old one afterwards.
		Player.Hold(0.5f, KeyCode.RightArrow);
		Assert.True(HeroController.heroDied);
		Assert.Equal(0, hero.animator.GetInteger("death_index"));
		Assert.False(World.death);

		Engine.RunSeconds(1.5f);
		Assert.True(World.death);
		Engine.RunSeconds(3f);
		Assert.True(hero == null);
		Assert.NotNull(World.hero);
		Player.AssertNoExceptions();
	}
}
