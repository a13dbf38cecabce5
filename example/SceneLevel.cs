using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public static partial class Scenes
{
	// the project's layers: letters 10 lie on the ground 9; the letter word-craft triggers are on 13, the hero on 8
	public const int HeroLayer = 8, GroundLayer = 9, LetterLayer = 10, LetterTriggerLayer = 13, NoCollisionLayer = 27;
	public const float LetterWidth = 1f, LetterHeight = 1.57f;

	public static GameObject Hero;

	/// <summary>What every level holds: input, cameras, the World with its start point and the ground from x -50 to 70
	/// at height 0, and the debug start of the hero; the segments are added to the returned World.</summary>
	public static GameObject LevelBase(int chapter, Vector3 startPoint)
	{
		GameObject world = WorldBase(chapter, startPoint);
		new GameObject("level start").AddComponent<LevelStart>();
		return world;
	}

	/// <summary>A level without the hero's start: the intro brings him.</summary>
	public static GameObject WorldBase(int chapter, Vector3 startPoint)
	{
		Common();
		CameraObjects();
		GameObject world = WorldObject(chapter, startPoint);
		Ground(new Vector3(-50f, 0f, 0f), 120f);
		DisplayCameraObject();
		return world;
	}

	static void RegisterLevelAssets()
	{
		// project settings: the letters check the ground from inside themselves
		Physics2D.queriesStartInColliders = false;
		for (char c = 'a'; c <= 'z'; c++)
			Resources.Register("Prefabs/Letters/letter_" + c, LetterPrefab(c));
		Resources.Register("GoldenWords/Wordcraft_Sonar_Gold", SonarPrefab("Wordcraft_Sonar_Gold", true));
		Resources.Register("WhiteBubbleWords/Wordcraft_Sonar_White", SonarPrefab("Wordcraft_Sonar_White", false));
		Resources.Register("Particles/letter_deathsplatter_trap", Engine.BuildPrefab(() => new GameObject("letter_deathsplatter_trap")));
		Hero = HeroPrefab();
		RegisterScramblerAssets();
		RegisterMachineAssets();
		for (int i = 0; i < 25; i++)
			Resources.Register("EasterEggs/EasterEggPrefabs/" + i.ToString("00"), EasterEggPrefab(i));
	}

	/// <summary>The effects of the world easter eggs, by WorldEasterEggs' prefab index (0 pen trail, 1 wind, 2 rasp, 4 rave,
	/// 5 wasps, 6 meteor, 7-9 roots, 10 rose, 11 spider, 12 grave, 13-24 plants): blank, with an Animator; the wind, rasp
	/// and wasps emit particles from a child, the wasps follow their target, the meteor's child moves, the grave's
	/// tombstone flies to the hero.</summary>
	static GameObject EasterEggPrefab(int index)
	{
		return Engine.BuildPrefab(() =>
		{
			GameObject go = new GameObject("easter egg " + index.ToString("00"));
			go.AddComponent<Animator>();
			if (index == 1 || index == 2 || index == 5)
				Child(go, "particles").AddComponent<ParticleEmitter>();
			if (index == 5)
				go.AddComponent<FollowTransform>();
			if (index == 6)
				Child(go, "meteor").AddComponent<SimpleMovement>();
			if (index == 12)
				Add<RipTombStone>(go, t => t.acceleration = 2f);
			return go;
		});
	}

	/// <summary>The main camera group (CameraFollow) -> pivot -> "Main Camera" and the paper overlay, the cinematic
	/// letterbox camera, the hint system and the gamepad camera.</summary>
	public static GameObject CameraObjects()
	{
		GameObject group = new GameObject("main camera group");
		group.tag = "main_camera_group";
		group.AddComponent<CameraFollow>();
		GameObject pivot = Child(group, "pivot");
		GameObject main = Child(pivot, "Main Camera", new Vector3(0f, 0f, -10f));
		main.tag = "MainCamera";
		Add<Camera>(main, c => { c.orthographic = true; c.orthographicSize = 9f; });
		main.AddComponent<AudioListener>();
		main.AddComponent<MyBlur>();
		Add<Fisheye_C>(main, f => f.enabled = false);
		main.AddComponent<FastBloom_C>();
		main.AddComponent<MotionBlur>();
		main.AddComponent<VortexEffect>();
		main.AddComponent<NoiseEffect>();
		main.AddComponent<ColorCorrection>();
		Add<MainCamera>(main, m => m.letterBehaviours = new System.Collections.Generic.List<LetterBehaviour>());
		GameObject overlay = Child(pivot, "paper_overlay");
		overlay.tag = "paper_overlay";
		SpriteRenderer paper = overlay.AddComponent<SpriteRenderer>();
		// predefined colours by ColorManager's index: 0 normal, 3 the sting effect's
		Add<Overlay>(overlay, o => { o.effectSpriteRenderer = paper; o.overlayColor = paper.color;
			o.predefinedColors = new[] { paper.color, new Color(0.8f, 0.8f, 0.8f, 1f), new Color(0.5f, 0.5f, 0.5f, 1f), new Color(1f, 0.6f, 0.6f, 1f) }; });

		GameObject letterbox = new GameObject("cinematic overlay camera");
		letterbox.AddComponent<Camera>();
		Child(letterbox, "cinematic blacks").AddComponent<Animator>();
		letterbox.AddComponent<CinematicOverlayCamera>();

		new GameObject("hint system").AddComponent<HintSystem>();
		WordsFound();
		GameObject gamePad = new GameObject("gamepad camera");
		gamePad.tag = "gamePad_camera";
		Add<Camera>(gamePad, c => c.enabled = false);
		return main;
	}

	/// <summary>The camera of the use machines' display (off until a display is used): children 0-4 its backgrounds,
	/// 5 the button instructions, 6 the text, 7 the timer (0 its bar, 1 its two digits, with an Animator).</summary>
	public static GameObject DisplayCameraObject()
	{
		GameObject go = new GameObject("display camera");
		Add<Camera>(go, c => c.enabled = false);
		for (int i = 0; i < 5; i++)
			Child(go, "background " + i).AddComponent<SpriteRenderer>();
		Child(go, "button instructions");
		Child(go, "text");
		GameObject timer = Child(go, "timer");
		timer.AddComponent<Animator>();
		Child(timer, "timer bar");
		GameObject digits = Child(timer, "timer digits");
		Child(digits, "digit 0");
		Child(digits, "digit 1");
		go.AddComponent<DisplayCamera>();
		return go;
	}

	/// <summary>The ticker of newly found words: WordsFoundManager with its sound and three texts.</summary>
	public static GameObject WordsFound()
	{
		GameObject go = new GameObject("words found");
		go.AddComponent<AudioSource>();
		Add<Audio>(go, a => { a.audioClips = new[] { new AudioClip("word found") }; a.volumes = new[] { 1f }; });
		GameObject start = Child(go, "start position");
		for (int i = 0; i < 3; i++)
		{
			GameObject text = Child(go, "found word " + i);
			text.AddComponent<Animator>();
			Child(text, "text").AddComponent<UnityEngine.UI.Text>();
			text.AddComponent<WordsFound_Text>();
		}
		Add<WordsFoundManager>(go, w => w.startPosition = start.transform);
		return go;
	}

	/// <summary>The World: World, WordCraft, BackgroundParallax, AmbientAudioTrigger, its audio sources and music, the
	/// word-craft sonar collider, the level boundaries, the spawn parent and the special prefabs.</summary>
	public static GameObject WorldObject(int chapter, Vector3 startPoint)
	{
		GameObject go = new GameObject("World");
		go.tag = "world";
		for (int i = 0; i < 3; i++)
			go.AddComponent<AudioSource>();
		Add<Audio>(go, a => a.audioClips = new[] { new AudioClip("base music 0", 120f), new AudioClip("base music 1", 120f) });
		go.AddComponent<BackgroundParallax>();
		go.AddComponent<AmbientAudioTrigger>();
		Add<CircleCollider2D>(Child(go, "WordCraft_Sonar_Collider"), c => c.isTrigger = true).gameObject.layer = NoCollisionLayer;
		Add<LevelBoundaries>(Child(go, "level boundaries"), b => b.area = new Rect(-100f, -30f, 200f, 100f));
		GameObject spawnParent = Child(go, "spawned");
		GameObject start = Child(go, "start_point", startPoint);
		Add<World>(go, w =>
		{
			w.chapterIndex = chapter;
			w.menuPrefab = Engine.BuildPrefab(MenuObject);
			w.heroPrefab = Hero;
			w.startPoint = start.transform;
			w.spawnParent = spawnParent.transform;
			w.blackFiller = Tex("black", 1920, 1080);
			w.baseMusicAudio = go.GetComponent<Audio>();
			w.groundLayer = (1 << GroundLayer) | (1 << LetterLayer);
			w.justGround = 1 << GroundLayer;
			w.wCGround = (1 << GroundLayer) | (1 << LetterLayer);
			w.lieCheckAssets = 1 << GroundLayer;
			w.worldTriggers = new GameObject[0];
			// the inspector's empty lists until a segment fills them
			w.spawnPrefabs = w.spawnObjects = w.spawnWcPrefabs = w.spawnWcObjects = new GameObject[0];
			w.spawnPositions = w.spawnWcPositions = w.mResetSpawnPositions = new Transform[0];
			w.objectsReset = w.wcObjectsReset = new bool[0];
		});
		Add<WordCraft>(go, wc => wc.wordcraftSonarPrefab = SonarPrefab("Wordcraft_Sonar", false));
		Add<SpecialPrefabs>(new GameObject("special prefabs"), s => s.prefabs = new[]
		{
			LetterContainer("Escape_Float_Container", 6),
			Engine.BuildPrefab(LieMonster),
			MonsterBuildUpPrefab("HATE_BUILDUP"),
			MonsterBuildUpPrefab("DOOM_BUILDUP"),
			MonsterBuildUpPrefab("FEAR_BUILDUP"),
			LetterContainer("Rain_Cloud_CH_2", 4),
			Engine.BuildPrefab(() => { GameObject s = LetterObject('s'); s.name = "letter__falling_s"; return s; }),
		});
		return go;
	}

	/// <summary>An animation container the letters of a word are parented into: an Animator (trigger "activate") and
	/// child 0 "letters" with a slot per letter, each holding the letter's place as its child 0.</summary>
	static GameObject LetterContainer(string name, int letters)
	{
		return Engine.BuildPrefab(() =>
		{
			GameObject go = new GameObject(name);
			go.AddComponent<Animator>();
			GameObject slots = Child(go, "letters");
			for (int i = 0; i < letters; i++)
				Child(Child(slots, "slot " + i, new Vector3(i * LetterWidth - letters * LetterWidth / 2f, 0f, 0f)), "letter");
			return go;
		});
	}

	/// <summary>The lie monster: Lie, a Rigidbody2D, an Animator (trigger "build_up"), its sprites and the three places
	/// the letters of "lie" lerp into.</summary>
	static GameObject LieMonster()
	{
		GameObject go = new GameObject("Lie_Monster_WC");
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<Animator>();
		GameObject sprites = Child(go, "monster sprites");
		Transform[] letters = new Transform[3];
		for (int i = 0; i < 3; i++)
			letters[i] = Child(go, "lie letter " + i, new Vector3(i - 1f, LetterHeight / 2f, 0f)).transform;
		Add<Lie>(go, l => { l.justMonsterSprites = sprites; l.lieAnimatedLetters = letters; });
		return go;
	}

	/// <summary>The build up of the hate, doom or fear monster: MonsterBuildUp with the places of its four letters, and a
	/// child with its Animator and SimpleAnimationEvents.</summary>
	static GameObject MonsterBuildUpPrefab(string name)
	{
		return Engine.BuildPrefab(() =>
		{
			GameObject go = new GameObject(name);
			GameObject animated = Child(go, "build up");
			animated.AddComponent<Animator>();
			animated.AddComponent<SimpleAnimationEvents>();
			Transform[] letters = new Transform[4];
			for (int i = 0; i < 4; i++)
				letters[i] = Child(go, "build up letter " + i, new Vector3(i - 1.5f, LetterHeight / 2f, 0f)).transform;
			Add<MonsterBuildUp>(go, m => m.buildUpLetters = letters);
			return go;
		});
	}

	/// <summary>A segment of the World: its start point, the prefabs it spawns (letters) at their positions and its
	/// word assets with their words. Added to World.worldTriggers at its index.</summary>
	public static WorldTriggers Segment(GameObject world, int index, Vector3 startPoint, GameObject[][] prefabs, GameObject[] wcAssets, string[] wcWords = null)
	{
		GameObject go = new GameObject("segment " + index);
		World w = world.GetComponent<World>();
		GameObject[] triggers = new GameObject[Math.Max(w.worldTriggers.Length, index + 1)];
		Array.Copy(w.worldTriggers, triggers, w.worldTriggers.Length);
		triggers[index] = go;
		w.worldTriggers = triggers;
		int count = 0;
		foreach (GameObject[] group in prefabs)
			count += group.Length;
		return Add<WorldTriggers>(go, t =>
		{
			t.startPoint = Child(go, "start point", startPoint).transform;
			t.spawnPrefabs = new GameObject[count];
			t.spawnPositions = new Transform[count];
			t.objectsReset = new bool[count];
			int i = 0;
			foreach (GameObject[] group in prefabs)
				foreach (GameObject prefab in group)
				{
					t.spawnPrefabs[i] = prefab;
					t.spawnPositions[i] = Child(go, "spawn " + i, prefab.transform.position).transform;
					t.objectsReset[i++] = true;
				}
			t.spawnWcPrefabs = wcAssets;
			t.spawnWcPositions = Array.ConvertAll(wcAssets, a => Child(go, "wc spawn " + a.name, a.transform.position).transform);
			t.wcObjectsReset = Array.ConvertAll(wcAssets, a => true);
			t.wcWords = wcWords ?? Array.ConvertAll(wcAssets, a => a.GetComponent<Assets>().wordCraftWords[0]);
		});
	}

	/// <summary>The letter prefabs of a word lying side by side on the ground from the left end's foot; each prefab
	/// keeps its spawn position as its own position.</summary>
	public static GameObject[] Letters(string word, Vector3 leftFoot, float gap = 0.2f)
	{
		GameObject[] letters = new GameObject[word.Length];
		for (int i = 0; i < word.Length; i++)
		{
			Vector3 position = leftFoot + new Vector3(LetterWidth / 2f + i * (LetterWidth + gap), LetterHeight / 2f, 0f);
			letters[i] = Engine.BuildPrefab(() => LetterObject(word[i]));
			letters[i].transform.position = position;
		}
		return letters;
	}

	public static GameObject LetterPrefab(char letter)
	{
		return Engine.BuildPrefab(() => LetterObject(letter));
	}

	/// <summary>A letter: root (LetterChilds, InstantiationValuesManager), child 0 "01_letter" (LetterBehaviour,
	/// physics, Animator, sprite, wc collider, goo), child 1 "02_letterTrigger" (Letter and its word-craft trigger, wider by
	/// WordCraft's 0.35 so that letters with a smaller gap join).</summary>
	static GameObject LetterObject(char letter)
	{
		GameObject go = new GameObject("letter_" + letter);
		GameObject master = Child(go, "01_letter");
		master.layer = LetterLayer;
		master.tag = "letter";
		Add<Rigidbody2D>(master, r => r.freezeRotation = true);
		// the body is narrower than the letter: WordCraft keeps a word's letters 0.875 apart, the scrambler puts them 0.525 apart
		Add<BoxCollider2D>(master, c => c.size = new Vector2(LetterWidth - 0.5f, LetterHeight));
		Add<OriginalValues>(master, o => o.aplyRigidBodyValues = true);
		master.AddComponent<Animator>();
		Add<SpriteRenderer>(Child(master, "letter_sprite"), s => s.sprite = Resources.Load<Sprite>("Sprites/letterset/letter_" + letter));
		GameObject wcCollider = Child(master, "wc_Collider");
		wcCollider.layer = NoCollisionLayer;
		Add<BoxCollider2D>(wcCollider, c => { c.size = new Vector2(LetterWidth, LetterHeight); c.enabled = false; });
		Child(master, "goo").AddComponent<GooController>();
		master.AddComponent<LetterBehaviour>();
		Add<AnimationClips>(master, a => a.clips = new[]
		{
			AnimationClips.On("pass_scramble", true, 0f, "0.3 PutLetterInScramblerPosition"),
			AnimationClips.On("respawn", false, 0f, "0.5 ResetRespawn"),
		});
		GameObject trigger = Child(go, "02_letterTrigger");
		trigger.layer = LetterTriggerLayer;
		Add<BoxCollider2D>(trigger, c => { c.size = new Vector2(LetterWidth + 0.35f, LetterHeight); c.isTrigger = true; });
		Add<Letter>(trigger, l => l.thisLetter = letter.ToString());
		Add<LetterChilds>(go, c => { c.masterLetter = master.transform; c.triggerLetter = trigger.transform; });
		go.AddComponent<InstantiationValuesManager>();
		return go;
	}

	/// <summary>A word-craft asset prefab: Assets and an Animator whose bool named after the word switches it.</summary>
	public static GameObject Asset(string name, string word, Vector3 position)
	{
		GameObject asset = Engine.BuildPrefab(() =>
		{
			GameObject go = new GameObject(name);
			go.AddComponent<Animator>();
			Add<SpriteRenderer>(Child(go, name + "_sprite"), s => s.sprite = new Sprite(name));
			Add<Assets>(go, a => a.wordCraftWords.Add(word));
			return go;
		});
		asset.transform.position = position;
		return asset;
	}

	/// <summary>A sonar: Sonar, an Animator and child 0 its light, a circle collider that is off until WordCraft lights it.</summary>
	static GameObject SonarPrefab(string name, bool withAudio)
	{
		return Engine.BuildPrefab(() =>
		{
			GameObject go = new GameObject(name);
			go.AddComponent<Sonar>();
			go.AddComponent<Animator>();
			if (withAudio)
			{
				go.AddComponent<AudioSource>();
				Add<Audio>(go, a => { a.audioClips = new[] { new AudioClip(name) }; a.volumes = new[] { 1f }; });
			}
			GameObject collider = Child(go, "sonar collider");
			collider.layer = NoCollisionLayer;
			Add<CircleCollider2D>(collider, c => { c.radius = 5f; c.isTrigger = true; c.enabled = false; });
			return go;
		});
	}

	/// <summary>A static ground block whose top is at the given point's height, from its x on.</summary>
	public static GameObject Ground(Vector3 leftTop, float width, float height = 2f)
	{
		GameObject go = new GameObject("ground");
		go.layer = GroundLayer;
		go.tag = "ground";
		go.transform.position = leftTop + new Vector3(width / 2f, -height / 2f, 0f);
		Add<BoxCollider2D>(go, c => c.size = new Vector2(width, height));
		return go;
	}

	/// <summary>The hero: root tag "Player" with HeroController, HeroEasterEggs, a Rigidbody2D, the body collider with the
	/// pivot at the feet, 3 audio sources (feet, ladder, grab/throw) and the press walls check; child "heroSprites" (Animator, HeroEvents,
	/// head, body, torso sprites) and child "heroHead" (HeroHead).</summary>
	static GameObject HeroPrefab()
	{
		return Engine.BuildPrefab(() =>
		{
			GameObject go = new GameObject("Hero");
			go.tag = "Player";
			go.layer = HeroLayer;
			Add<Rigidbody2D>(go, r => { r.freezeRotation = true; r.gravityScale = 4f; });
			Add<BoxCollider2D>(go, c => { c.size = new Vector2(0.7f, 2f); c.offset = new Vector2(0f, 1f); });
			for (int i = 0; i < 3; i++)
				go.AddComponent<AudioSource>();
			GameObject sprites = Child(go, "heroSprites");
			Animator animator = sprites.AddComponent<Animator>();
			SpriteRenderer head = Add<SpriteRenderer>(Child(sprites, "headSprite", new Vector3(0f, 1.7f, 0f)), s => s.sprite = new Sprite("hero head"));
			SpriteRenderer body = Add<SpriteRenderer>(Child(sprites, "heroBody", new Vector3(0f, 0.5f, 0f)), s => s.sprite = new Sprite("hero body"));
			SpriteRenderer torso = Add<SpriteRenderer>(Child(sprites, "heroTorso", new Vector3(0f, 1.1f, 0f)), s => s.sprite = new Sprite("hero torso"));
			sprites.AddComponent<HeroEvents>();
			Add<AnimationClips>(sprites, a => a.clips = new[]
			{
				AnimationClips.On("WalkRunIndex", false, 0.6f, "0.15 PlayFootStepsAudio_foot left", "0.45 PlayFootStepsAudio_foot right"),
				AnimationClips.On("pushLetter", false, 0f, "0.1 PushLetter"),
				AnimationClips.On("lift", false, 0f, "0.25 LiftLetter", "0.5 Lifted"),
				AnimationClips.On("throw", false, 0f, "0.15 ThrowLetter", "0.4 ResetThrowAnimation"),
				AnimationClips.On("layDown", false, 0f, "0.3 DropLetter"),
				AnimationClips.On("blow", true, 0f, "1 RegainHeroMovementAfterBlow"),
				AnimationClips.On("death", true, 0f, "1.5 HeroDied"),
				AnimationClips.On("easter_egg_reaction", true, 0f, "4 ResetAllEasterEggBlocks"),
				// the intro's assembly: the hero moves to his body, then stands up stage by stage
				AnimationClips.On("getBody", true, 0f, Enumerable.Range(1, 10).Select(i => (0.2f + i / 10f).ToString(CultureInfo.InvariantCulture) + " HeroHead.heroLerpIndex " + (i / 10f).ToString(CultureInfo.InvariantCulture))
					.Concat(new[] { "1.4 SwitchToBodyAndHead", "1.6 HeroAssembled", "2.5 SwitchToHeadBodyFeet", "3.5 SwitchToCompleteHero" }).ToArray()),
			});
			GameObject headObject = Child(go, "heroHead", new Vector3(0f, 1.7f, 0f));
			HeroController controller = Add<HeroController>(go, h =>
			{
				h.animator = animator;
				h.heroSprites = sprites.transform;
				h.headSprite = head.transform;
				h.heroBody = body.transform;
				h.heroTorso = torso.transform;
				h.heroHead = headObject.transform;
			});
			Add<HeroHead>(headObject, h => { h.hero = go.transform; h.heroController = controller; });
			// the light ray of "aspire" (its Animator ends it) and the prefab of "slit", blank
			Add<HeroEasterEggs>(go, e => { e.myHeroController = controller; e.justWordsPrefabs = new[]
				{ Engine.BuildPrefab(() => new GameObject("light ray", typeof(Animator))), Engine.BuildPrefab(() => new GameObject("slit")) }; });
			Add<PressWallsCheck>(go, p => p.assetType = PressWallsCheck.AssetType.hero);
			return go;
		});
	}
}

/// <summary>Stands in for the chapter's intro cinematic, which plays from animation clips these scenes do not have:
/// it lets World spawn the playable hero at the start point, as the game's own debug start does.</summary>
public class LevelStart : MonoBehaviour
{
	void Start()
	{
		if (World.playingIntro)
			World.DebugHeroInstantiation();
	}
}
