using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class J23PropsTests
{
	static GameObject At(string name, float x, float y, GameObject parent = null)
	{
		GameObject go = parent ? Scenes.Child(parent, name) : new GameObject(name);
		go.transform.position = new Vector3(x, y, 0f);
		return go;
	}

	static void NoExceptions()
	{
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
	}

	// a hanging rope of 8 kinematic joints 1 apart, each a trigger
	static Rope HangRope(GameObject root)
	{
		Rope rope = Scenes.Add<Rope>(root, r => { r.curveSamplePoints = 4; r.ropeWidth = 0.1f; r.jointDistance = -1f; });
		Scenes.Add<LineRenderer>(root);
		for (int i = 0; i < 8; i++)
		{
			GameObject joint = At("joint" + i, 0f, root.transform.position.y - i, root);
			Scenes.Add<Rigidbody2D>(joint, b => b.isKinematic = true);
			Scenes.Add<HingeJoint2D>(joint);
			Scenes.Add<SpriteRenderer>(joint);
			Scenes.Add<BoxCollider2D>(joint, c => c.isTrigger = true);
		}
		return rope;
	}

	// a hero that stands still (its Update needs a level): HeroController reads its body collider and animator when it wakes
	static HeroController Hero(float x, float y)
	{
		GameObject hero = At("hero", x, y);
		hero.tag = "Player";
		Scenes.Add<Rigidbody2D>(hero, b => b.isKinematic = true);
		Scenes.Add<BoxCollider2D>(hero);
		Scenes.Add<Animator>(At("sprites", x, y, hero));
		HeroController controller = Scenes.Add<HeroController>(hero, h => h.enabled = false);
		World.hero = hero;
		World.myHeroController = controller;
		return controller;
	}

	[Fact]
	public void J23_PropsRunThroughTheFrameLoop()
	{
		Play.NewStart();
		Rope rope = null;
		Transform wobble = null, kept = null, mask = null, overlay = null, camera = null;
		LineRenderer inkRenderer = null;
		Engine.Build(() =>
		{
			rope = HangRope(At("rope", 0f, 10f));
			wobble = Scenes.Add<Wobble>(At("wobble", 20f, 0f)).transform;
			kept = Scenes.Add<KeepRotation>(At("kept", 30f, 0f), k => k.eulerAngles = new Vector3(0f, 0f, 45f)).transform;
			GameObject ink = At("ink", 40f, 0f);
			mask = At("maskLine", 40f, 0f, ink).transform;
			Scenes.Add<InkLine>(ink, l => { l.spriteLength = 4f; l.maskLine = mask; });
			inkRenderer = Scenes.Add<LineRenderer>(At("inkRenderer", 0f, 0f));
			Scenes.Add<InkLineRenderer>(inkRenderer.gameObject);
			GameObject rig = At("cameraRig", 0f, 0f);
			camera = Scenes.Add<Camera>(At("camera", 0f, 0f, rig)).transform;
			overlay = Scenes.Add<Overlay>(At("overlay", 0f, 0f, rig), o => o.effectSpriteRenderer = Scenes.Add<SpriteRenderer>(o.gameObject)).transform;
		});

		for (int frame = 1; frame <= 60; frame++)
		{
			Engine.RunFrame();
			kept.eulerAngles = new Vector3(0f, 0f, frame);
			mask.localPosition = new Vector3(frame / 30f, 0f, 0f);
			camera.position = new Vector3(frame, 2f * frame, -10f);
		}
		Engine.RunFrame();

		LineRenderer line = rope.GetComponent<LineRenderer>();
		Assert.Equal(4 * 6, line.positionCount);
		Assert.Equal(new Vector3(0f, 9.5f, 0f), line.GetPosition(0));
		Assert.Equal(new Vector3(0f, 3f, 0f), rope.ropeEndPosition);
		Assert.Equal(7f, rope.ropeLength);
		Assert.Equal(new[] { 40f, 15f, 10f, 5f, 2f, 0f }, rope.ropeJoints.Skip(1).Take(6).Select(j => j.GetComponent<HingeJoint2D>().limits.max));
		Assert.False(rope.ropeJoints[0].GetComponent<SpriteRenderer>().enabled);
		Vector3 offset = wobble.position - new Vector3(20f, 0f, 0f);
		Assert.True(offset.magnitude > 0f && Mathf.Abs(offset.x) <= 3f && Mathf.Abs(offset.y) <= 3f);
		Assert.InRange(wobble.localScale.x, 0.8f, 1.2f);
		Assert.Equal(45f, kept.eulerAngles.z, 3);
		Assert.Equal(1f - 2f / 4f, mask.localScale.x, 3);
		Assert.Equal(61f / 60f / 2f, inkRenderer.GetPosition(1).x, 3);
		Assert.Equal(inkRenderer.GetPosition(1).x / 5f, inkRenderer.material.mainTextureScale.x, 4);
		Assert.Equal(new Vector3(60f, 120f, 0f), overlay.position);
		NoExceptions();
	}

	[Fact]
	public void J23_RopeDropsOnSpikesAndShrinks()
	{
		Play.NewStart();
		Rope rope = null;
		Engine.Build(() => rope = HangRope(At("rope", 0f, 10f)));
		Engine.RunFrame();

		rope.SpikesDeath();
		rope.StartCoroutine(rope.ShrinkRope());
		Engine.RunSeconds(0.5f);
		LineRenderer line = rope.GetComponent<LineRenderer>();
		float halfWay = line.startWidth;
		Engine.RunSeconds(0.6f);

		Assert.All(rope.ropeJoints, j => Assert.True(j.position.y < 10f - j.GetSiblingIndex() - 1f && j.GetComponent<Rigidbody2D>().gravityScale == 5f));
		Assert.All(rope.GetComponentsInChildren<Collider2D>(), c => Assert.False(c.enabled));
		Assert.InRange(halfWay, 0.04f, 0.06f);
		Assert.InRange(line.startWidth, 0f, 0.0021f);
		NoExceptions();
	}

	[Fact]
	public void J23_OblivionMachineShiversAndTheEventStillsItsLetters()
	{
		Play.NewStart();
		OblivionMachine machine = null;
		Engine.Build(() =>
		{
			At("world", 0f, 0f).tag = "world";
			GameObject root = At("oblivion", 0f, 0f);
			machine = Scenes.Add<OblivionMachine>(root, m =>
			{
				m.headDummy = At("head", 1f, 1f, root);
				m.bodyWork = At("bodyWork", 0f, 0f, root).transform;
				m.letterDump = At("letterDump", 0f, 2f, root).transform;
			});
			Scenes.Add<Rigidbody2D>(At("letter", 0f, 2f, machine.letterDump.gameObject), b => b.isKinematic = true);
		});
		Engine.RunSeconds(0.5f);
		Assert.Same(machine.headDummy, World.hero);
		Assert.NotEqual(Vector3.zero, machine.bodyWork.position);
		Assert.Equal(new Vector3(0f, 2f, 0f), machine.letterDump.position);

		Engine.AnimationEvent(machine.gameObject, "StopLitterShiverAnimationEvent");
		Vector3 body = machine.bodyWork.position;
		Engine.RunSeconds(0.5f);

		Assert.NotEqual(body, machine.bodyWork.position);
		Assert.True(new Vector3(0f, 2f, 0f) - (machine.bodyWork.position - body) == machine.letterDump.position);
		NoExceptions();
	}

	[Fact]
	public void J23_LightningFlashesNearTheHeroAndThundersEverywhere()
	{
		Play.NewStart();
		Lightning lightning = null;
		SpriteRenderer mask = null;
		Transform hero = null;
		Engine.Build(() =>
		{
			GameObject go = At("lightning", 0f, 0f);
			Scenes.Add<SpriteRenderer>(go);
			Scenes.Add<AudioSource>(go);
			Scenes.Add<Audio>(go, a => { a.audioClips = new[] { new AudioClip("t0"), new AudioClip("t1"), new AudioClip("t2") }; a.volumes = new[] { 1f, 1f, 1f }; });
			lightning = Scenes.Add<Lightning>(go, l => { l.lightningIntensity = 1f; l.lightMaskIntensity = 0.5f; l.lightMaskLayer = "Foreground"; l.color = new Color(1f, 1f, 1f, 0f); });
			GameObject maskObject = At("mask", 0f, 0f);
			maskObject.tag = "lightning_mask";
			mask = Scenes.Add<SpriteRenderer>(maskObject);
			hero = At("hero", 100f, 0f).transform;
			World.hero = hero.gameObject;
		});
		AudioSource thunder = lightning.GetComponent<AudioSource>();

		Engine.RunSeconds(1.7f);
		Assert.Equal("Foreground", mask.sortingLayerName);
		Assert.Equal(0f, mask.material.color.a);
		Assert.Contains(thunder.clip, lightning.GetComponent<Audio>().audioClips);

		hero.position = new Vector3(70f, 0f, 0f);
		thunder.clip = null;
		float brightest = 0f;
		for (int frame = 0; frame < 20 * 60 && thunder.clip == null; frame++)
			Engine.RunFrame();
		for (int frame = 0; frame < 30; frame++, Engine.RunFrame())
			brightest = Mathf.Max(brightest, mask.material.color.a);

		Assert.NotNull(thunder.clip);
		Assert.InRange(brightest, 0.01f, 0.5f);
		Assert.Equal(lightning.GetComponent<SpriteRenderer>().material.color.a * 0.5f, mask.material.color.a, 4);
		NoExceptions();
	}

	[Fact]
	public void J23_EyeLooksAtItsTargetWithinItsRadiusThenReturns()
	{
		Play.NewStart();
		LookAtObject eye = null;
		Engine.Build(() =>
		{
			GameObject center = At("eyeCenter", 0f, 0f);
			eye = Scenes.Add<LookAtObject>(At("pupil", 0f, 0f, center), l =>
			{
				l.eyeCenter = center.transform;
				l.lookAtTransform = At("target", 10f, -1f).transform;
				l.radius = 0.5f;
				l.lookSpeed = 5f;
				l.lookAtObjectHeightCorrection = 1f;
			});
		});
		Engine.RunFrame();

		eye.activateLookAt = true;
		Engine.RunSeconds(1f);
		Assert.Equal(0.5f, eye.transform.position.x, 3);
		Assert.Equal(0f, eye.transform.position.y, 3);

		eye.activateLookAt = false;
		Engine.RunSeconds(2f);
		Assert.InRange(eye.transform.position.x, 0f, 0.001f);
		NoExceptions();
	}

	[Fact]
	public void J23_TombstoneFliesToTheHeroAndStopsAndTheUnflippedChildKeepsItsFacing()
	{
		Play.NewStart();
		HeroController hero = null;
		Transform tomb = null, unflipped = null;
		Engine.Build(() =>
		{
			hero = Hero(10f, 0f);
			tomb = Scenes.Add<RipTombStone>(At("tomb", 0f, 5f), t => t.acceleration = 2f).transform;
			unflipped = Scenes.Add<DoNotFlipWithHero>(At("bubble", 10f, 3f, hero.gameObject)).transform;
		});
		Engine.RunSeconds(0.5f);
		Assert.InRange(tomb.position.x, 0.1f, 9.9f);
		Assert.Equal(Vector3.one, unflipped.localScale);

		Engine.RunSeconds(1f);
		hero.transform.position = new Vector3(20f, 0f, 0f);
		hero.facingRight = false;
		Engine.RunFrame();

		Assert.Equal(new Vector3(10f, 0f, 0f), tomb.position);
		Assert.Equal(new Vector3(-1f, 1f, 1f), unflipped.localScale);
		NoExceptions();
	}

	[Fact]
	public void J23_ParticleSpawnerClonesWhileBusyReusesWhenDoneAndDisposes()
	{
		Play.NewStart();
		ParticleSystem original = null;
		Transform parent = null;
		Engine.Build(() =>
		{
			original = Scenes.Add<ParticleSystem>(At("sparks", 0f, 0f));
			Scenes.Add<ParticleSystemRenderer>(original.gameObject);
			parent = At("letter", 5f, 5f).transform;
		});
		ParticleSpawner spawner = new ParticleSpawner(original);

		spawner.Emit(3, 1f, new Vector3(1f, 2f, 0f), parent);
		spawner.Emit(4, 1f, new Vector3(3f, 4f, 0f), parent);
		ParticleSystem clone = UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Single(p => p != original);
		Assert.Equal(new[] { 3, 4 }, new[] { original.particleCount, clone.particleCount });
		Assert.Equal(new Vector3(3f, 4f, 0f), clone.transform.position);
		Assert.Same(parent, original.transform.parent);
		Assert.Equal(1f, original.startLifetime);

		Engine.RunSeconds(1.1f);
		spawner.Emit(2, 1f, new Vector3(6f, 6f, 0f), parent);
		Assert.Equal(2, original.particleCount);
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Length);

		spawner.Dispose();
		Engine.RunFrame();
		Assert.True(original == null && clone == null);
		new ParticleSpawner(Scenes.Add<ParticleSystem>(At("dropped", 0f, 0f))).Dispose();
		GC.Collect();
		GC.WaitForPendingFinalizers();
		NoExceptions();
	}

	[Fact]
	public void J23_ParticlesTakeTheirLayerAndARandomForceAndGrowth()
	{
		Play.NewStart();
		Renderer rain = null;
		ParticleAnimator legacy = null;
		Engine.Build(() =>
		{
			GameObject water = At("rain", 0f, 0f);
			Scenes.Add<ParticleSystem>(water);
			rain = Scenes.Add<ParticleSystemRenderer>(water);
			Scenes.Add<Particles>(water, p => { p.rain = true; p.sortingOrder = 3; });

			GameObject dust = At("dust", 0f, 0f);
			legacy = Scenes.Add<ParticleAnimator>(dust);
			Scenes.Add<ParticleRenderer>(dust);
			Scenes.Add<Particles>(dust, p =>
			{
				p.background = true;
				p.randomForce = true;
				p.forceMin = new Vector2(-1f, 2f);
				p.forceMax = new Vector2(1f, 3f);
				p.randomSizeGrow = true;
				p.sizeGrowMinMax = new Vector2(0.1f, 0.2f);
			});
		});
		Engine.RunFrame();
		Vector3 force = legacy.force;
		float grow = legacy.sizeGrow;
		Engine.RunSeconds(6f);

		Assert.Equal("Water", rain.sortingLayerName);
		Assert.Equal(3, rain.sortingOrder);
		Assert.Equal("Background", legacy.GetComponent<ParticleRenderer>().sortingLayerName);
		Assert.InRange(force.y, 2f, 3f);
		Assert.InRange(grow, 0.1f, 0.2f);
		Assert.NotEqual(force, legacy.force);
		Assert.NotEqual(grow, legacy.sizeGrow);
		NoExceptions();
	}

	[Fact]
	public void J23_PaperOverlayTriggerRecoloursTheOverlay()
	{
		Play.NewStart();
		SpriteRenderer paper = null;
		Transform hero = null;
		Engine.Build(() =>
		{
			GameObject rig = At("cameraRig", 0f, 0f);
			Scenes.Add<Camera>(At("camera", 0f, 0f, rig));
			Scenes.Add<Overlay>(At("overlay", 0f, 0f, rig), o =>
			{
				paper = o.effectSpriteRenderer = Scenes.Add<SpriteRenderer>(o.gameObject);
				o.overlayColor = paper.color;
				o.predefinedColors = new[] { Color.white, new Color(1f, 0f, 0f, 0.8f) };
			});
			GameObject trigger = At("paperTrigger", 10f, 0f);
			Scenes.Add<BoxCollider2D>(trigger, c => c.isTrigger = true);
			Scenes.Add<PaperOverlayTrigger>(trigger, t => { t.colorIndex = 1; t.opacityIndex = 2; t.colorChangeSpeed = 3f; });
			hero = At("hero", 0f, 0f).transform;
			Scenes.Add<Rigidbody2D>(hero.gameObject, b => b.isKinematic = true);
			Scenes.Add<BoxCollider2D>(hero.gameObject);
		});
		Engine.RunSeconds(0.5f);
		Assert.Equal(Color.white, paper.color);

		hero.position = new Vector3(10f, 0f, 0f);
		Engine.RunSeconds(3f);

		Assert.Equal(1f, paper.color.r, 2);
		Assert.Equal(0f, paper.color.g, 2);
		Assert.Equal(0.4f, paper.color.a, 2);
		NoExceptions();
	}

	[Fact]
	public void J23_SoundPropsSwitchReverbZonesAndRecordPitches()
	{
		Play.NewStart();
		ReverbZonesManager reverb = null;
		Engine.Build(() =>
		{
			Scenes.Add<RecordedPitches>(At("pitches", 0f, 0f));
			reverb = Scenes.Add<ReverbZonesManager>(At("reverb", 0f, 0f), r => r.reverbZones = new[] { At("cave", 0f, 0f), At("hall", 0f, 0f), At("open", 0f, 0f) });
		});
		Engine.RunFrame();

		reverb.ActivateReverZone(1);
		Assert.Equal(new[] { false, true, false }, reverb.reverbZones.Select(z => z.activeSelf));

		Assert.Equal(1f, RecordedPitches.GetLastRecordedPitch("letter"));
		RecordedPitches.RecordPitch("letter", 1.2f);
		Assert.Equal(1.2f, RecordedPitches.GetLastRecordedPitch("letter"));
		Assert.Equal(new[] { 0, 1, 2, 0 }, Enumerable.Range(0, 4).Select(i => RecordedPitches.GetArrayIndex("steps", 3)));
	}
}
