/*
 * Exercises scene props by resuming a saved chapter segment or building bare objects, running
 * frames, and asserting on the transforms, renderers, audio and static registries the props leave
 * behind. Each test starts from Player.ResumeAt or Play.NewStart, and most end with
 * Player.AssertNoExceptions to check that the frames raised nothing. Find returns one loaded
 * object of the requested type, so each test relies on that object being the prop it means to
 * check.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class J23PropsTests
{
	static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	[Fact]
	public void J23_PropsRunThroughTheFrameLoop()
	{
		Player.ResumeAt(2, 0);
		Rope rope = Find<Rope>();
		Transform wobble = Find<Wobble>().transform, kept = Find<KeepRotation>().transform, mask = Find<InkLine>().maskLine;
		LineRenderer ink = Find<InkLineRenderer>().GetComponent<LineRenderer>();
		// The ink line's end x before any frames run is the baseline for the 0.5 growth asserted
		// below.
		float inkLength = ink.GetPosition(1).x;

		// the ink line's clip slides its mask
		for (int frame = 1; frame <= 60; frame++)
		{
			// Frame 60 leaves the mask at local x 2 (60 / 30), the value the mask scale check
			// below is written against.
			mask.localPosition = new Vector3(frame / 30f, 0f, 0f);
			Engine.RunFrame();
		}

		LineRenderer line = rope.GetComponent<LineRenderer>();
		Assert.Equal(4 * 6, line.positionCount);
		Assert.Equal(new Vector3(3.5f, 8.5f, 0f), line.GetPosition(0));
		Assert.Equal(new Vector3(3.5f, 2f, 0f), rope.ropeEndPosition);
		Assert.Equal(7f, rope.ropeLength);
		// Joint 0 is skipped, and the hinge limits of the next six joints must fall from 40 to 0.
		Assert.Equal(new[] { 40f, 15f, 10f, 5f, 2f, 0f }, rope.ropeJoints.Skip(1).Take(6).Select(j => j.GetComponent<HingeJoint2D>().limits.max));
		Assert.False(rope.ropeJoints[0].GetComponent<SpriteRenderer>().enabled);
		// The wobble must have moved off its (14, 5) home while staying within 3 units of it on
		// each axis.
		Vector3 offset = wobble.position - new Vector3(14f, 5f, 0f);
		Assert.True(offset.magnitude > 0f && Mathf.Abs(offset.x) <= 3f && Mathf.Abs(offset.y) <= 3f);
		Assert.InRange(wobble.localScale.x, 0.8f, 1.2f);
		Assert.NotEqual(0f, wobble.eulerAngles.z);
		Assert.Equal(45f, kept.eulerAngles.z, 3);
		// The expected 0.5 is written as 1 - 2/4, where 2 is the mask's last local x.
		Assert.Equal(1f - 2f / 4f, mask.localScale.x, 3);
		Assert.Equal(inkLength + 0.5f, ink.GetPosition(1).x, 3);
		// The material's texture scale must equal the line's end x over 5; for example, an end at
		// 7.5 gives 1.5.
		Assert.Equal(ink.GetPosition(1).x / 5f, ink.material.mainTextureScale.x, 4);
		Assert.InRange(Find<Overlay>().transform.localScale.x, 1.1f, 1.3f);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J23_RopeDropsOnSpikesAndShrinks()
	{
		Player.ResumeAt(2, 0);
		Rope rope = Find<Rope>();
		LineRenderer line = rope.GetComponent<LineRenderer>();

		Player.Hold(1.2f, KeyCode.RightArrow);
		Player.Wait(0.5f);
		// Waiting 0.5 s after the 1.2 s walk samples the width partway through the shrink; 1 s
		// later the width must be nearly 0, at most 0.0021.
		float halfWay = line.startWidth;
		Player.Wait(1f);

		// Every joint must have fallen below y 0 with gravity scale 5, and every collider under
		// the rope must be off, while the hero is still alive.
		Assert.All(rope.ropeJoints, j => Assert.True(j.position.y < 0f && j.GetComponent<Rigidbody2D>().gravityScale == 5f));
		Assert.All(rope.GetComponentsInChildren<Collider2D>(), c => Assert.False(c.enabled));
		Assert.InRange(halfWay, 0.02f, 0.09f);
		Assert.InRange(line.startWidth, 0f, 0.0021f);
		Assert.False(HeroController.heroDied);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J23_OblivionMachineShiversAndTheEventStillsItsLetters()
	{
		Player.ResumeAt(2, 1);
		OblivionMachine machine = Find<OblivionMachine>();
		Vector3 dump = new Vector3(50f, 2f, 0f);
		// the machine made its head dummy World's hero; World dropped it when it brought the hero
		Assert.True(machine.headDummy == null);
		// While the shiver runs, the body is expected to be off (50, 0).
		Assert.NotEqual(new Vector3(50f, 0f, 0f), machine.bodyWork.position);
		Assert.Equal(dump, machine.letterDump.position);

		// The event is raised by hand, and the body's position right after it is the reference for
		// the letter dump's counter-movement.
		Engine.AnimationEvent(machine.gameObject, "StopLitterShiverAnimationEvent");
		Vector3 body = machine.bodyWork.position;
		Player.Wait(0.5f);

		Assert.NotEqual(body, machine.bodyWork.position);
		// The dump must move by the body's offset reversed: a body shift of (0.2, -0.1) puts the
		// dump at (49.8, 2.1). Vector3's == compares within a small tolerance, which absorbs float
		// error.
		Assert.True(dump - (machine.bodyWork.position - body) == machine.letterDump.position);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J23_LightningFlashesNearTheHeroAndThundersEverywhere()
	{
		Play.NewStart();
		Lightning lightning = null;
		Transform hero = null;
		Engine.Build(() =>
		{
			// Builds a lightning prefab at the origin and a bare hero object 100 units away,
			// registered as World.hero.
			lightning = UnityEngine.Object.Instantiate(Scenes.LightningPrefab(Vector3.zero)).GetComponent<Lightning>();
			hero = new GameObject("hero").transform;
			hero.position = new Vector3(100f, 0f, 0f);
			World.hero = hero.gameObject;
		});
		AudioSource thunder = lightning.GetComponent<AudioSource>();
		SpriteRenderer mask = GameObject.FindWithTag("lightning_mask").GetComponent<SpriteRenderer>();

		// After 1.7 s the lightning has registered its mask and picked a thunder clip, but with
		// the hero at x 100 the mask stays fully transparent.
		Engine.RunSeconds(1.7f);
		Assert.Equal(new[] { mask.gameObject }, World.lightningMasks);
		Assert.Equal("Foreground", mask.sortingLayerName);
		Assert.Equal(0f, mask.material.color.a);
		Assert.Contains(thunder.clip, lightning.GetComponent<Audio>().audioClips);

		// Moving the hero to x 70 brings him nearer. Clearing the clip lets the loop detect the
		// next strike by a clip being set again, and the loop gives up after 1200 frames.
		hero.position = new Vector3(70f, 0f, 0f);
		thunder.clip = null;
		float brightest = 0f;
		for (int frame = 0; frame < 20 * 60 && thunder.clip == null; frame++)
			Engine.RunFrame();
		// The alpha is read before each frame runs, so the 30 samples start on the frame the
		// thunder clip appeared.
		for (int frame = 0; frame < 30; frame++, Engine.RunFrame())
			brightest = Mathf.Max(brightest, mask.material.color.a);

		Assert.NotNull(thunder.clip);
		Assert.InRange(brightest, 0.01f, 0.5f);
		// The mask's alpha must equal half the lightning sprite's alpha, to four decimals.
		Assert.Equal(lightning.GetComponent<SpriteRenderer>().material.color.a * 0.5f, mask.material.color.a, 4);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J23_EyeLooksAtTheHerosCameraWithinItsRadiusThenReturns()
	{
		Player.ResumeAt(2, 1);
		LookAtObject eye = Find<LookAtObject>();
		Player.Hold(1f, KeyCode.RightArrow);

		// its clip turns the look on: nothing in the code does
		eye.activateLookAt = true;
		Player.Wait(1f);
		// With the look on, the eye sits 0.5 from its centre, offset down and to the left.
		Vector3 look = eye.transform.position - eye.eyeCenter.position;
		Assert.Equal(0.5f, look.magnitude, 3);
		Assert.True(look.x < 0f && look.y < 0f);

		eye.activateLookAt = false;
		Player.Wait(2f);
		// With the look off, the eye must glide back to within 0.001 of its centre in 2 s.
		Assert.InRange((eye.transform.position - eye.eyeCenter.position).magnitude, 0f, 0.001f);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J23_TombstoneFliesToTheHeroAndStopsAndTheUnflippedChildKeepsItsFacing()
	{
		Player.ResumeAt(2, 2);
		// The bubble child gets DoNotFlipWithHero before the run, and its local scale stays (1, 1,
		// 1) while the hero faces right.
		Transform unflipped = Scenes.Add<DoNotFlipWithHero>(Scenes.Child(World.hero, "bubble")).transform;
		Player.Hold(0.9f, KeyCode.RightArrow);
		Transform tomb = Find<RipTombStone>().transform;
		Assert.InRange(tomb.position.y, 1f, 12f);
		Assert.Equal(Vector3.one, unflipped.localScale);

		Player.Wait(1.5f);
		Vector3 landed = tomb.position;
		Player.Hold(0.5f, KeyCode.LeftArrow);

		// The tomb must have landed at y 0 and stay put while the hero walks back left; by then
		// the child's local x scale is -1.
		Assert.Equal(0f, landed.y, 3);
		Assert.Equal(landed, tomb.position);
		Assert.Equal(new Vector3(-1f, 1f, 1f), unflipped.localScale);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J23_ParticleSpawnerClonesWhileBusyReusesWhenDoneAndDisposes()
	{
		Play.NewStart();
		ParticleSystem original = null;
		Transform parent = null;
		Engine.Build(() =>
		{
			original = Scenes.Add<ParticleSystem>(new GameObject("sparks"));
			Scenes.Add<ParticleSystemRenderer>(original.gameObject);
			parent = new GameObject("letter").transform;
		});
		ParticleSpawner spawner = new ParticleSpawner(original);

		// The first emit uses the original. The second comes while the original's 1 s particles
		// are still alive, so it must clone the system at the new position, leaving exactly one
		// other system.
		spawner.Emit(3, 1f, new Vector3(1f, 2f, 0f), parent);
		spawner.Emit(4, 1f, new Vector3(3f, 4f, 0f), parent);
		ParticleSystem clone = UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Single(p => p != original);
		Assert.Equal(new[] { 3, 4 }, new[] { original.particleCount, clone.particleCount });
		Assert.Equal(new Vector3(3f, 4f, 0f), clone.transform.position);
		Assert.Same(parent, original.transform.parent);
		Assert.Equal(1f, original.startLifetime);

		// Waiting 1.1 s outlives the 1 s lifetime, so the idle original is reused: it holds only
		// the 2 new particles, and no third system appears.
		Engine.RunSeconds(1.1f);
		spawner.Emit(2, 1f, new Vector3(6f, 6f, 0f), parent);
		Assert.Equal(2, original.particleCount);
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Length);

		spawner.Dispose();
		// One frame after Dispose, both systems compare equal to null, as destroyed Unity objects
		// do.
		Engine.RunFrame();
		Assert.True(original == null && clone == null);
		// A spawner is disposed at once, then a collection and finalizer run are forced, so
		// anything a finalizer does happens before the exception check.
		new ParticleSpawner(Scenes.Add<ParticleSystem>(new GameObject("dropped"))).Dispose();
		GC.Collect();
		GC.WaitForPendingFinalizers();
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J23_ParticlesTakeTheirLayerAndARandomForceAndGrowth()
	{
		Player.ResumeAt(2, 10);
		Renderer rain = Find<ParticleSystemRenderer>();
		ParticleAnimator dust = Find<ParticleAnimator>();
		// Force and growth are sampled at resume and compared after 6 s: each must start in its
		// range and then change.
		Vector3 force = dust.force;
		float grow = dust.sizeGrow;
		Player.Wait(6f);

		Assert.Equal("Water", rain.sortingLayerName);
		Assert.Equal(3, rain.sortingOrder);
		Assert.Equal("Background", dust.GetComponent<ParticleRenderer>().sortingLayerName);
		Assert.InRange(force.y, 2f, 3f);
		Assert.InRange(grow, 0.1f, 0.2f);
		Assert.NotEqual(force, dust.force);
		Assert.NotEqual(grow, dust.sizeGrow);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J23_PaperOverlayTriggerRecoloursTheOverlay()
	{
		Player.ResumeAt(2, 1);
		SpriteRenderer paper = Find<Overlay>().effectSpriteRenderer;
		Assert.Equal(Color.white, paper.color);

		Player.Hold(1f, KeyCode.RightArrow);
		Player.Wait(3f);

		Assert.Equal(0.8f, paper.color.r, 2);
		Assert.Equal(0.8f, paper.color.b, 2);
		Assert.Equal(1f, paper.color.a, 2);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J23_SoundPropsSwitchReverbZonesAndRecordPitches()
	{
		Play.NewStart();
		ReverbZonesManager reverb = null;
		Engine.Build(() => reverb = Scenes.SoundSettings());
		Engine.RunFrame();

		reverb.ActivateReverZone(1);
		// Only zone 1 of the three stays active.
		Assert.Equal(new[] { false, true, false }, reverb.reverbZones.Select(z => z.activeSelf));

		// With nothing recorded yet for "letter", the pitch reads 1.
		Assert.Equal(1f, RecordedPitches.GetLastRecordedPitch("letter"));
		RecordedPitches.RecordPitch("letter", 1.2f);
		Assert.Equal(1.2f, RecordedPitches.GetLastRecordedPitch("letter"));
		// The lambda ignores i, so Select calls GetArrayIndex four times in order as the assertion
		// enumerates; with a count of 3 the index cycles 0, 1, 2 and wraps back to 0.
		Assert.Equal(new[] { 0, 1, 2, 0 }, Enumerable.Range(0, 4).Select(i => RecordedPitches.GetArrayIndex("steps", 3)));
	}
}
