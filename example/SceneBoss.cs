using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Scene 5: the epilogue. HoperEvents with its black overlay (clear until the fade out), its clip allowing
	/// the abort after 20 seconds, and a camera.</summary>
	public static void Epilogue()
	{
		Common();
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioListener>();
		GameObject overlay = Child(camera, "black overlay", new Vector3(0f, 0f, 1f));
		Add<SpriteRenderer>(overlay, s => s.color = new Color(0f, 0f, 0f, 0f));
		GameObject hoper = new GameObject("Hoper", typeof(Animator));
		Add<HoperEvents>(hoper, h => h.mBlackOverlay = overlay);
		Add<AnimationClips>(hoper, a => a.clips = new[] { AnimationClips.On(null, false, 0f, "20 AllowAbort") });
	}

	/// <summary>A HeroCinematicReactions trigger (1 wide, 4 high, from the ground at the point) with its cinematic:
	/// its Animator on the trigger, the cinematic hero 3 to the right (AudioListener, inactive), the cinematic camera 6 to the
	/// right under its group, and the point where a new playable hero appears (on the trigger). The events given are the
	/// cinematic's clip, played when its trigger "activate" is set (e.g. "2 AllowHeroMovement").</summary>
	public static HeroCinematicReactions CinematicReaction(Vector3 position, HeroCinematicReactions.Reactions reaction, params string[] clipEvents)
	{
		GameObject go = new GameObject("cinematic " + reaction);
		go.transform.position = position;
		Add<BoxCollider2D>(go, c => { c.size = new Vector2(1f, 4f); c.offset = new Vector2(0f, 2f); c.isTrigger = true; });
		Animator animator = go.AddComponent<Animator>();
		if (clipEvents.Length > 0)
			Add<AnimationClips>(go, a => a.clips = new[] { AnimationClips.On("activate", true, 0f, clipEvents) });
		GameObject cameraGroup = Child(go, "cinematic camera group", new Vector3(6f, 2f, 0f));
		Camera camera = Add<Camera>(Child(cameraGroup, "cinematic camera"), c => { c.orthographic = true; c.orthographicSize = 9f; c.enabled = false; });
		GameObject cinematicHero = Child(go, "cinematic hero", new Vector3(3f, 0f, 0f));
		Add<AudioListener>(cinematicHero, l => l.enabled = false);
		cinematicHero.SetActive(false);
		return Add<HeroCinematicReactions>(go, r =>
		{
			r.reactions = reaction;
			r.brakeSpeeds = new Vector2(30f, 10f);
			r.objectsReactingOnCinematic = new GameObject[0];
			r.cinematicAnimator = animator;
			r.cinematicCamera = camera;
			r.cinematicHero = cinematicHero.transform;
			r.lerpSpeed = 2f;
			r.cinematicSpeedFactor = 1f;
			r.heroPrefab = Hero;
			r.heroInstantiationPosition = go.transform;
		});
	}

	/// <summary>An asset and, spawned after it, the ActivationTrigger that configures and activates it when the hero walks
	/// in: the pair for a segment's prefabs; setup adds the trigger's configuration component.</summary>
	public static GameObject[] ActivatedAsset(GameObject asset, Vector3 triggerPosition, ActivationTrigger.AssetType type, Action<GameObject> setup = null)
	{
		return new[] { asset, ActivationTriggerPrefab<ActivationTrigger>(triggerPosition, t => t.assetType = type, setup) };
	}

	/// <summary>The Fenrir arena in a segment, centred 12 past the segment's start (its point tagged
	/// "start_point", in the left zone): the boss intro trigger 3 past the start (SwitchToBossIntroCinematic: its
	/// cinematic animator is Fenrir's, whose clip on "activate" plays PlayBossFightIntro and then StartBossFight);
	/// Fenrir (Animator, FenrirEvents, FenrirAttacks over five 6-wide zones from the arena's x -15 to 15, the ladder)
	/// above the arena; FenrirFight with its six recurring events (Fenrir's attacks and the opening of the hero's
	/// spawnsor recur in phases 0-3, the others wait for their animation events), gates, tubes, death wave, letters, Garmr,
	/// the teleporters and the spawnsor; the showdown (at the
	/// arena's x 0) whose start reaction stops the hero and gives the new hero at the segment's start, and whose end
	/// reaction waits 40 past the arena's centre (in chapter 3 behind the right wall); the cinematic Fenrir (Animator,
	/// FenrirAnimationEvents) with its camera.</summary>
	static void FenrirArena(WorldTriggers segment)
	{
		segment.startPoint.gameObject.tag = "start_point";
		Vector3 centre = segment.startPoint.position + new Vector3(12f, 0f, 0f);
		GameObject fenrir = new GameObject("Fenrir");
		fenrir.transform.position = centre + new Vector3(0f, 12f, 0f);
		Animator fenrirAnimator = fenrir.AddComponent<Animator>();
		Add<AnimationClips>(fenrir, a => a.clips = new[] { AnimationClips.On("activate", true, 0f, "1 PlayBossFightIntro", "3 StartBossFight") });
		CinematicReaction(centre + new Vector3(-9f, 0f, 0f), HeroCinematicReactions.Reactions.SwitchToBossIntroCinematic).cinematicAnimator = fenrirAnimator;
		GameObject arena = new GameObject("fenrir gameplay");
		arena.transform.position = centre;
		FenrirFight fight = arena.AddComponent<FenrirFight>();

		Intervall[] zones = new Intervall[5];
		for (int i = 0; i < 5; i++)
			zones[i] = Zone(arena, "zone " + i, new Vector3(-15f + 6f * i, -5f, 0f), new Vector3(-9f + 6f * i, 20f, 0f));
		GameObject ladder = Child(arena, "ladder");
		FenrirAttacks attacks = Add<FenrirAttacks>(fenrir, a =>
		{
			a.fenrirFight = fight;
			a.left = zones[0]; a.middleLeft = zones[1]; a.middle = zones[2]; a.middleRight = zones[3]; a.right = zones[4];
			a.ladderAnimator = ladder.AddComponent<Animator>();
			a.fenrirHandLeft = Child(fenrir, "hand left").transform;
			a.fenrirHandRight = Child(fenrir, "hand right").transform;
			a.phases = new[] { 0, 1, 2, 3 };
			a.minInterval = a.maxInterval = 2f;
		});

		GameObject cinematicFenrir = new GameObject("cinematic fenrir");
		cinematicFenrir.transform.position = centre;
		Animator cinematicAnimator = cinematicFenrir.AddComponent<Animator>();
		cinematicFenrir.AddComponent<FenrirAnimationEvents>();
		Camera fenrirCamera = Add<Camera>(Child(cinematicFenrir, "cinematic camera", new Vector3(0f, 5f, -10f)), c => c.enabled = false);
		Add<AudioListener>(fenrirCamera.gameObject, l => l.enabled = false);
		GameObject ongineGate = Child(arena, "ongine gate");
		Add<FenrirEvents>(fenrir, e =>
		{
			e.fenrirFight = fight;
			e.fenrirAnimator = fenrirAnimator;
			e.leftIntervall = zones[0];
			e.rightIntervall = zones[4];
			e.undergroundIntervall = Zone(arena, "underground", new Vector3(-15f, -20f, 0f), new Vector3(15f, -3f, 0f));
			e.cliffHangerColliders = new Collider2D[0];
			e.fenrirCinematic = cinematicAnimator;
			e.cinematicCamera = fenrirCamera;
			e.gamePlayFenrinr = arena;
			e.newHeroSpawnPoint = Child(arena, "new hero spawn point", new Vector3(5f, 0f, 0f)).transform;
			e.ongineGate = ongineGate.AddComponent<Animator>();
		});

		GameObject teleporter = Child(arena, "teleporter");
		teleporter.AddComponent<TeleporterFenrir>();
		TeleporterConfigurator configurator = Add<TeleporterConfigurator>(Child(arena, "teleporter configurator"), t => t.teleporters = new[] { teleporter });

		GameObject showdown = new GameObject("showdown");
		showdown.transform.position = centre;
		HeroCinematicReactions start = CinematicReaction(centre + new Vector3(20f, 0f, 0f), HeroCinematicReactions.Reactions.Stop);
		start.heroInstantiationPosition = Child(showdown, "new hero position", new Vector3(-12f, 0f, 0f)).transform;
		HeroCinematicReactions end = CinematicReaction(centre + new Vector3(40f, 0f, 0f), HeroCinematicReactions.Reactions.Stop);
		end.enabled = false;
		GameObject showdownCinematic = Child(showdown, "showdown cinematic");
		showdownCinematic.SetActive(false);
		PlayShowdownCinematic play = Add<PlayShowdownCinematic>(showdown, p =>
		{
			p.fenrirFight = fight;
			p.startCinematicTrigger = Child(showdown, "start trigger").AddComponent<CinematicTrigger>();
			p.endCinematicTrigger = Child(showdown, "end trigger").AddComponent<CinematicTrigger>();
			p.startCinematicHeroReaction = start;
			p.endCinematicHeroReaction = end;
			p.heroCinematicReactionsLerpDestination = Child(showdown, "reaction destination", new Vector3(-8f, 0f, 0f)).transform;
			p.showdownCinematic = showdownCinematic;
		});

		GameObject garmr = Child(arena, "garmr");
		fight.fenrirAnimator = fenrirAnimator;
		fight.playShowdownCinematic = play;
		fight.teleporterConfiguratorFenrirScript = configurator;
		fight.fenrirSmashOrUndergroundAttack = attacks;
		fight.fenrirAgroAttack = Add<FenrirTriggerEvent>(Child(arena, "agro attack"), t => { t.fenrirFight = fight; t.fenrirTrigger = "attackAgro"; });
		fight.playerCreatesWord = Add<PlayerCreatesWord>(Child(arena, "player creates word"), p =>
		{
			p.fenrirFight = fight;
			p.phases = attacks.phases;
			p.minInterval = p.maxInterval = 2f;
		});
		fight.fenrirDeactivateSpawnsorAttack = Add<SpawnsorDeactivationAttack>(Child(arena, "spawnsor deactivation"), s => s.fenrirFight = fight);
		fight.fenrirPlatformLightningAttack = Add<FenrirTriggerEvent>(Child(arena, "platform lightning"), t => { t.fenrirFight = fight; t.fenrirTrigger = "attackPlatformLightning"; });
		Add<MonsterAttacks>(Child(arena, "monster attacks"), m =>
		{
			m.monsterPrefabs = new[] { Engine.BuildPrefab(() => new GameObject("monster")) };
			m.teleporters = new[] { teleporter.GetComponent<TeleporterFenrir>() };
			fight.monsterAttacks = m;
		});
		fight.myGarmrController = garmr.AddComponent<GarmrController>();
		fight.gates = new[] { Child(arena, "gate left").AddComponent<Animator>(), Child(arena, "gate right").AddComponent<Animator>() };
		fight.tubes = new[] { Child(arena, "tube").AddComponent<Animator>() };
		fight.deathWave = Child(arena, "death wave").AddComponent<Animator>();
		fight.lettersAnimator = Child(arena, "letters").AddComponent<Animator>();
		fight.rightHandLightAttack = Child(fenrir, "right hand light attack");
		BossSpawnsor(arena, fight);
	}

	/// <summary>The hero's spawnsor in the arena, 4 left of its centre, for 4-letter words (its display off until the
	/// fight first opens it), with its timer and its teleporter: 4 teleport positions in a row above it, each letter's
	/// curve rising from there to its place in the word over the arena; configured by the fight.</summary>
	static void BossSpawnsor(GameObject arena, FenrirFight fight)
	{
		GameObject go = UseMachineObject(UseMachine.MachineType.BossfightSpawnsor, 4);
		go.transform.SetParent(arena.transform, false);
		go.transform.localPosition = new Vector3(-4f, 0f, 0f);
		GameObject teleporter = Child(go, "teleporter spawnsor", new Vector3(0f, 6f, 0f));
		Transform[] positions = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			// the queue is newest first: the word's last letter goes to position 0, on the right
			GameObject position = Child(teleporter, "teleport position " + i, new Vector3(1.8f - 1.2f * i, 0f, 0f));
			Transform[] curve = { Child(position, "curve top", new Vector3(0f, 4f, 0f)).transform, Child(arena, "word letter " + i, new Vector3(5.5f - 1.2f * i, 9f, 0f)).transform };
			Add<CurvePositions>(position, c => c.curvePositions = curve);
			positions[i] = position.transform;
		}
		UseMachine spawnsor = go.GetComponent<UseMachine>();
		spawnsor.fenrirFightScript = fight;
		spawnsor.teleportPositions = positions;
		spawnsor.teleporterSpawnsor = teleporter.AddComponent<Animator>();
		spawnsor.timer = Child(go, "timer").AddComponent<Animator>();
		Display display = go.GetComponentInChildren<Display>();
		display.mDisplayIsWorking = false;
		display.usingTimer = true;
		fight.spawnsor = spawnsor;
		fight.spawnsorConfiguration = Add<UseMachineConfiguration>(Child(arena, "spawnsor configuration"), c => c.allowedWords = "hope-bolt");
	}

	static Intervall Zone(GameObject parent, string name, Vector3 min, Vector3 max)
	{
		GameObject go = Child(parent, name);
		return Add<Intervall>(go, z => { z.min = Child(go, "min", min).transform; z.max = Child(go, "max", max).transform; });
	}
}
