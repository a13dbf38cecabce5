/*
 * Checks activation triggers and their helpers. Some tests walk the hero through chapter 1's
 * segments, where triggers configure animators on spawn and activate them on entry. Others build
 * small scenes: Instantiator places a letter, ReplaceInstantiationAsset swaps a segment's spawn
 * slot, ResetAnimationContainer frees letters, RespawnContainer picks respawn points, and
 * RepositioningTrigger moves the rolling head. Objects are found by clone name with
 * GameObject.Find, which sees only active objects, so a lookup that comes back null makes the
 * animator lookup throw.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class J21ActivationTriggerTests
{
	// a level whose segment spawns the prefabs in order: each activation trigger's asset just before it
	static void StartWith(params GameObject[] prefabs)
	{
		// All prefabs go in as one word entry, and the empty asset array leaves the segment with
		// nothing else.
		Player.StartFirstLevel(() => Scenes.Segment(Scenes.LevelBase(0, Vector3.zero), 0, Vector3.zero, new[] { prefabs }, new GameObject[0]));
	}

	static GameObject Spawned(string name)
	{
		return GameObject.Find(name + "(Clone)");
	}

	static Animator AnimatorOf(string name)
	{
		return Spawned(name).GetComponentInChildren<Animator>();
	}

	static void WalkRight(float seconds)
	{
		Player.Hold(seconds, KeyCode.RightArrow);
	}

	[Fact]
	public void J21_WalkingThroughTheTriggersConfiguresAndActivatesDoomGorgeCrushAndPropaganda()
	{
		Player.ResumeAt(1, 2);
		// the gorge's trigger only configures it at the start; entered, it activates it and leaves an active trigger for a respawn
		Assert.Equal(2f, AnimatorOf("gorge").GetFloat("animation_index"));
		Assert.False(AnimatorOf("gorge").GetBool("activate"));
		WalkRight(1.8f);

		// After 1.8 seconds the doom's trigger has set its landing index, scream flag and
		// animation index and activated it; the gorge is active too.
		Animator doom = AnimatorOf("doom");
		Assert.Equal(2, doom.GetInteger("doom_landing_index"));
		Assert.True(doom.GetBool("doom_scream_sky"));
		Assert.Equal(3f, doom.GetFloat("animation_index"));
		Assert.Equal(1, Spawned("doom").GetComponent<DoomMonster>().doomIndex);
		Assert.True(doom.GetBool("activate"));
		Assert.True(AnimatorOf("gorge").GetBool("activate"));
		Assert.Equal(ActivationTrigger.AssetType.Simple, UnityEngine.Object.FindObjectOfType<World>().spawnPrefabs[3].GetComponent<ActivationTrigger>().assetType);
		WalkRight(1f);
		// The crush runs at speed 2 but activates only after one more second.
		Assert.Equal(2f, AnimatorOf("crush").speed);
		Assert.False(AnimatorOf("crush").GetBool("activate"));
		Player.Wait(1f);
		Assert.True(AnimatorOf("crush").GetBool("activate"));

		// the propaganda blasts the hero back; he gets up and walks on
		Input.SetKeys(KeyCode.RightArrow);
		// Right is held frame by frame until the propaganda activates. One more frame starts its
		// sound and throws the hero left faster than 3.
		while (!AnimatorOf("propaganda").GetBool("activate"))
			Engine.RunFrame();
		Engine.RunFrame();
		Assert.True(Spawned("propaganda").GetComponent<AudioSource>().isPlaying);
		Assert.True(World.hero.GetComponent<Rigidbody2D>().velocity.x < -3f);
		WalkRight(3f);
		Assert.Equal(3, Menu.segmentNumber);
		// "Untagged" is Unity's default tag; by segment 3 every activation trigger carries it.
		Assert.All(UnityEngine.Object.FindObjectsOfType<ActivationTrigger>(), t => Assert.Equal("Untagged", t.tag));
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J21_TheNamedAnimationTriggersAndTheMultipleGenericTriggerPlayAsTheHeroWalksBy()
	{
		Player.ResumeAt(1, 3);
		Assert.True(AnimatorOf("at start").GetBool("open"));
		Assert.False(AnimatorOf("gate").GetBool("open"));
		// the multiple generic trigger takes its objects back from itself: the second gets the first offset and speed
		Assert.True(AnimatorOf("first").GetBool("activate"));
		Assert.False(AnimatorOf("second").GetBool("activate"));
		Assert.Equal(new[] { 2f, 0.5f }, new[] { AnimatorOf("first").speed, AnimatorOf("second").speed });

		// nothing in the game opens the tutorial gate: its call stands in
		AdditionalObjectsToTrigger.TriggerAnimation(AdditionalObjectsToTrigger.dictionaryTypes.TUTORIAL_GATE);
		Engine.RunFrame();
		Assert.True(AnimatorOf("gate").GetBool("open"));
		WalkRight(1.6f);
		// The lamp lights 0.5 seconds after the 1.6-second walk, and the object at start falls 0.6
		// seconds after that.
		Assert.False(AnimatorOf("lamp").GetBool("lit"));
		Player.Wait(0.5f);
		Assert.True(AnimatorOf("lamp").GetBool("lit"));
		Assert.False(AnimatorOf("at start").GetBool("fall"));
		Player.Wait(0.6f);
		Assert.True(AnimatorOf("at start").GetBool("fall"));
		Player.Wait(3f);
		// The second generic object activates only after about 4 more seconds, while the first was
		// active from the start.
		Assert.True(AnimatorOf("second").GetBool("activate"));
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J21_InstantiatorReplacementAnimationContainerAndRespawnContainerDoTheirPart()
	{
		// The letters "ab" sit at x = 10. z is a letter prefab that the three helpers built below
		// all use.
		StartWith(Scenes.Letters("ab", new Vector3(10f, 0f, 0f)));
		GameObject z = Scenes.LetterPrefab('z');
		Instantiator instantiator = null;
		ReplaceInstantiationAsset replace = null;
		GameObject container = null, respawn = null;
		Engine.Build(() =>
		{
			instantiator = Scenes.Add<Instantiator>(Scenes.Child(new GameObject("machine"), "instantiator", new Vector3(5f, 3f, 0f)), i => i.prefab = z);
			GameObject place = Scenes.Child(new GameObject("places"), "z place", new Vector3(12f, 0f, 0f));
			replace = Scenes.Add<ReplaceInstantiationAsset>(new GameObject("replace"), r => { r.prefab = z; r.position = place.transform; r.assetArrayIndex = 1; });
			GameObject crane = new GameObject("crane");
			crane.AddComponent<Assets>();
			container = Scenes.Child(crane, "animation container");
			container.AddComponent<ResetAnimationContainer>();
			respawn = new GameObject("respawn container");
			Scenes.Child(respawn, "first", new Vector3(-5f, 0f, 0f));
			respawn.AddComponent<RespawnContainer>();
		});
		// One frame runs first. Execute then places a z at the instantiator's (5, 3), and
		// ReplaceAsset puts z in slot 1 of the segment's spawn lists, with a new position_letter_z
		// child of the segment.
		Engine.RunFrame();
		instantiator.Execute();
		replace.ReplaceAsset();
		WorldTriggers segment = UnityEngine.Object.FindObjectOfType<World>().worldTriggers[0].GetComponent<WorldTriggers>();
		Assert.Equal(new Vector3(5f, 3f, 0f), instantiator.transform.FindChild("letter_z").position);
		Assert.Same(z, segment.spawnPrefabs[1]);
		Assert.Equal("position_letter_z", segment.spawnPositions[1].name);
		Assert.Same(segment.transform, segment.spawnPositions[1].parent);

		// The "a" is moved into the animation container with all three flags set. ResetLetters
		// clears them and leaves the letter's originalParent under the world's spawnParent.
		LetterBehaviour a = UnityEngine.Object.FindObjectsOfType<LetterBehaviour>().First(l => l.letterScript.thisLetter == "a");
		a.transform.parent.parent = container.transform;
		a.letterIsInAnimationContainer = a.ignoreAllUpdates = a.forceKinematic = true;
		Engine.AnimationEvent(container, "ResetLetters");
		Assert.False(a.letterIsInAnimationContainer || a.ignoreAllUpdates || a.forceKinematic);
		Assert.Same(UnityEngine.Object.FindObjectOfType<World>().spawnParent, a.originalParent.parent);

		// with a respawn container a letter made respawns at its points in turn
		World.lettersRespawnContainer = respawn;
		// A new z at x = 20 is destroyed with no delay. Within 0.2 seconds another letter stands
		// within 0.1 of x = -5, where the container's child "first" sits.
		LetterBehaviour made = UnityEngine.Object.Instantiate(z, new Vector3(20f, 1f, 0f), Quaternion.identity).GetComponent<LetterChilds>().masterLetter.GetComponent<LetterBehaviour>();
		Engine.RunFrame();
		made.DestroyLetter(0f, "", null);
		Engine.RunSeconds(0.2f);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<LetterBehaviour>(), l => l != made && Mathf.Abs(l.transform.position.x + 5f) < 0.1f);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J21_ARepositioningTriggerLerpsTheRollingHeadToItsPlaceAndLetsItGo()
	{
		Player.StartFirstLevel(() =>
		{
			// The trigger at (4, 1) is 0.5 wide and 2 high, with its place child at (3, -0.6). The
			// head ends at x = 7, the trigger's 4 plus the place's 3.
			Scenes.Intro(new Vector3(20f, 0f, 0f));
			GameObject trigger = new GameObject("repositioning trigger");
			trigger.transform.position = new Vector3(4f, 1f, 0f);
			Scenes.Add<BoxCollider2D>(trigger, c => { c.size = new Vector2(0.5f, 2f); c.isTrigger = true; });
			Scenes.Child(trigger, "place", new Vector3(3f, -0.6f, 0f));
			trigger.AddComponent<RepositioningTrigger>();
		});
		Engine.RunSeconds(3f);
		JustHead head = World.hero.GetComponent<JustHead>();
		Input.SetKeys(KeyCode.RightArrow);
		// Walking right stops at 120 frames at most, or as soon as the trigger blocks the head.
		// The head is kinematic while it is lerped and is released half a second later.
		for (int i = 0; i < 120 && !head.blockMovement; i++)
			Engine.RunFrame();
		Input.SetKeys();
		Assert.True(head.thisRigidBody.isKinematic);
		Engine.RunSeconds(0.5f);

		Assert.Equal(7f, head.transform.position.x, 0);
		Assert.False(head.blockMovement || head.thisRigidBody.isKinematic);
		Player.AssertNoExceptions();
	}
}
