using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class J21ActivationTriggerTests
{
	// a level whose segment spawns the prefabs in order: each activation trigger's asset just before it
	static void StartWith(params GameObject[] prefabs)
	{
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
	public void J21_TheHeroEnteringADoomTriggerConfiguresTheDoomAndActivatesIt()
	{
		StartWith(Scenes.AnimatedAsset<DoomMonster>("doom", new Vector3(20f, 0f, 0f)),
			Scenes.ActivationTriggerPrefab<ActivationTrigger>(new Vector3(2f, 0f, 0f), t => t.assetType = ActivationTrigger.AssetType.Doom,
				go => Scenes.Add<DoomConfiguration>(go, d => { d.landingIndex = 2; d.screamSky = true; d.animationIndex = 3; d.doomIndex = 1; })));
		Animator doom = AnimatorOf("doom");
		Assert.False(doom.GetBool("activate"));
		WalkRight(1f);

		Assert.Equal(2, doom.GetInteger("doom_landing_index"));
		Assert.True(doom.GetBool("doom_scream_sky"));
		Assert.Equal(3f, doom.GetFloat("animation_index"));
		Assert.Equal(1, Spawned("doom").GetComponent<DoomMonster>().doomIndex);
		Assert.True(doom.GetBool("activate"));
		Assert.Equal("Untagged", Spawned("ActivationTrigger").tag);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J21_GorgeAndCrushAreConfiguredByTypeTheCrushActivatesAfterItsDelay()
	{
		StartWith(Scenes.AnimatedAsset<Gorge>("gorge", new Vector3(20f, 0f, 0f)),
			Scenes.ActivationTriggerPrefab<ActivationTrigger>(new Vector3(1.5f, 0f, 0f), t => t.assetType = ActivationTrigger.AssetType.Gorge,
				go => Scenes.Add<GorgeConfiguration>(go, g => g.animationIndex = 2)),
			Scenes.AnimatedAsset<Crush>("crush", new Vector3(25f, 0f, 0f)),
			Scenes.ActivationTriggerPrefab<ActivationTrigger>(new Vector3(2.5f, 0f, 0f), t => t.assetType = ActivationTrigger.AssetType.Crush,
				go => Scenes.Add<CrushConfiguration>(go, c => { c.activationDelay = 1f; c.animatorSpeed = 2f; })));
		WalkRight(1f);

		Assert.Equal(2f, AnimatorOf("gorge").GetFloat("animation_index"));
		Assert.True(AnimatorOf("gorge").GetBool("activate"));
		Assert.Equal(2f, AnimatorOf("crush").speed);
		Assert.False(AnimatorOf("crush").GetBool("activate"));
		Player.Wait(1f);
		Assert.True(AnimatorOf("crush").GetBool("activate"));
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J21_ATriggerOnlyConfiguringDoesSoAtStartAndIsReplacedOnceActivated()
	{
		GameObject active = Scenes.ActivationTriggerPrefab<ActivationTrigger>(Vector3.zero, t => t.assetType = ActivationTrigger.AssetType.Simple);
		StartWith(Scenes.AnimatedAsset<Gorge>("gorge", new Vector3(20f, 0f, 0f)),
			Scenes.ActivationTriggerPrefab<ActivationTrigger>(new Vector3(2f, 0f, 0f), t =>
			{
				t.assetType = ActivationTrigger.AssetType.Gorge;
				t.justConfiguration = true;
				t.replaceInactiveTrigger = true;
				t.avtiveActivationTrigger = active;
			}, go => Scenes.Add<GorgeConfiguration>(go, g => g.animationIndex = 4)));
		Assert.Equal(4f, AnimatorOf("gorge").GetFloat("animation_index"));
		Assert.False(AnimatorOf("gorge").GetBool("activate"));
		WalkRight(1f);

		Assert.True(AnimatorOf("gorge").GetBool("activate"));
		Assert.Same(active, UnityEngine.Object.FindObjectOfType<World>().spawnPrefabs[1]);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J21_PropagandaPlaysItsMusicAndKnocksTheHeroBack()
	{
		StartWith(Scenes.AnimatedAsset<Propaganda>("propaganda", new Vector3(20f, 0f, 0f)),
			Scenes.ActivationTriggerPrefab<ActivationTrigger>(new Vector3(2f, 0f, 0f), t => t.assetType = ActivationTrigger.AssetType.Propaganda));
		Input.SetKeys(KeyCode.RightArrow);
		while (!AnimatorOf("propaganda").GetBool("activate"))
			Engine.RunFrame();
		Input.SetKeys();
		Engine.RunFrame();

		Assert.True(Spawned("propaganda").GetComponent<AudioSource>().isPlaying);
		Assert.True(World.hero.GetComponent<Rigidbody2D>().velocity.x < -3f);
		Assert.True(World.hero.GetComponent<HeroController>().animator.GetBool("blow"));
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J21_TheMultipleGenericTriggerStartsItsAnimatorsAtStartAfterTheirDelays()
	{
		StartWith(Scenes.AnimatedAsset<Animator>("first", new Vector3(20f, 0f, 0f)), Scenes.AnimatedAsset<Animator>("second", new Vector3(25f, 0f, 0f)),
			Scenes.ActivationTriggerPrefab<ActivationTrigger_Multiple_Generic>(new Vector3(30f, 0f, 0f), t =>
			{
				t.justConfiguration = true;
				t.objectsCount = 2;
				t.activationOffsets = new[] { 5f, -1f };
				t.animatorSpeeds = new[] { 0.5f, 2f };
			}));
		// the objects are taken back from the trigger: the second gets the first offset and speed, the first -1, clamped to 0
		Assert.True(AnimatorOf("first").GetBool("activate"));
		Assert.False(AnimatorOf("second").GetBool("activate"));
		Assert.Equal(new[] { 2f, 0.5f }, new[] { AnimatorOf("first").speed, AnimatorOf("second").speed });
		Player.Wait(5f);
		Assert.True(AnimatorOf("second").GetBool("activate"));
		Assert.Equal("Untagged", Spawned("ActivationTrigger_Multiple_Generic").tag);
		Player.AssertNoExceptions();
	}

	static GameObject Prefab(string name, float x, Action<GameObject> setup)
	{
		GameObject prefab = Engine.BuildPrefab(() =>
		{
			GameObject go = new GameObject(name);
			go.AddComponent<Animator>();
			setup(go);
			return go;
		});
		prefab.transform.position = new Vector3(x, 0f, 0f);
		return prefab;
	}

	static void Animation<T>(GameObject go, AdditionalObjectsToTrigger.dictionaryTypes type, string parameter, float delay = 0f) where T : TriggerAnimation
	{
		Scenes.Add<T>(go, t => { t.dictionaryType = type; t.animatorParameterName = parameter; t.booleanCondition = true; t.timedelay = delay; });
	}

	[Fact]
	public void J21_AnimationTriggersFireAtStartOnEntryByNameAndByAnimationEvent()
	{
		var types = AdditionalObjectsToTrigger.dictionaryTypes.TRIGGER_AT_START;
		StartWith(Prefab("at start", 20f, go => Animation<TriggerAnimation>(go, types, "open")),
			Prefab("gate", 25f, go => Animation<TriggerAnimation>(go, AdditionalObjectsToTrigger.dictionaryTypes.TUTORIAL_GATE, "open")),
			Prefab("lamp", 2f, go =>
			{
				Scenes.Add<BoxCollider2D>(go, c => { c.size = new Vector2(1f, 4f); c.isTrigger = true; });
				Animation<TriggerAnimation_WithTrigger>(go, AdditionalObjectsToTrigger.dictionaryTypes.SIMPLE, "lit", 0.5f);
				go.GetComponent<TriggerAnimation>().parfametertype = TriggerAnimation.parameterTypes.BOOLEAN;
			}),
			Prefab("events", 30f, go => Scenes.Add<TriggerAnimationEvents>(go, e => { e.objectIndexes = new[] { 1, 0 }; e.triggerNames = new[] { "close", "fall" }; })));
		Assert.True(AnimatorOf("at start").GetBool("open"));
		Assert.False(AnimatorOf("gate").GetBool("open"));

		AdditionalObjectsToTrigger.TriggerAnimation(AdditionalObjectsToTrigger.dictionaryTypes.TUTORIAL_GATE);
		Engine.RunFrame();
		Assert.True(AnimatorOf("gate").GetBool("open"));
		WalkRight(0.5f);
		Assert.False(AnimatorOf("lamp").GetBool("lit"));
		Player.Wait(0.5f);
		Assert.True(AnimatorOf("lamp").GetBool("lit"));
		Engine.AnimationEvent(Spawned("events"), "TriggerAnimation_AnimationIndex", 1);
		Assert.True(AnimatorOf("at start").GetBool("fall"));
		Assert.False(AnimatorOf("gate").GetBool("close"));
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J21_InstantiatorReplacementAnimationContainerAndRespawnContainerDoTheirPart()
	{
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
		Engine.RunFrame();
		instantiator.Execute();
		replace.ReplaceAsset();
		WorldTriggers segment = UnityEngine.Object.FindObjectOfType<World>().worldTriggers[0].GetComponent<WorldTriggers>();
		Assert.Equal(new Vector3(5f, 3f, 0f), instantiator.transform.FindChild("letter_z").position);
		Assert.Same(z, segment.spawnPrefabs[1]);
		Assert.Equal("position_letter_z", segment.spawnPositions[1].name);
		Assert.Same(segment.transform, segment.spawnPositions[1].parent);

		LetterBehaviour a = UnityEngine.Object.FindObjectsOfType<LetterBehaviour>().First(l => l.letterScript.thisLetter == "a");
		a.transform.parent.parent = container.transform;
		a.letterIsInAnimationContainer = a.ignoreAllUpdates = a.forceKinematic = true;
		Engine.AnimationEvent(container, "ResetLetters");
		Assert.False(a.letterIsInAnimationContainer || a.ignoreAllUpdates || a.forceKinematic);
		Assert.Same(UnityEngine.Object.FindObjectOfType<World>().spawnParent, a.originalParent.parent);

		// with a respawn container a letter made respawns at its points in turn
		World.lettersRespawnContainer = respawn;
		LetterBehaviour made = ((GameObject)UnityEngine.Object.Instantiate(z, new Vector3(20f, 1f, 0f), Quaternion.identity)).GetComponent<LetterChilds>().masterLetter.GetComponent<LetterBehaviour>();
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
