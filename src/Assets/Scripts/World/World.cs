/*
 * Runs one level scene by fading a full-screen black overlay in and out. It respawns the hero, and
 * resets the level's spawned objects whenever the overlay is fully opaque. Awake copies inspector
 * values into statics and clears per-level static state. Start finds or creates the menu and sets
 * lighting, tags and layer tables. OnGUI moves the overlay alpha, and Update acts on that alpha:
 * at 1 it swaps the hero and rebuilds objects, and below 0.5 it starts music. Many static fields
 * and lookups here are read by other scripts, so Awake and Start must run before those scripts use
 * them.
 */
#region Pack
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#endregion

/// <summary>
/// Several fields are parallel arrays indexed by spawn slot, so the arrays of each group must have
/// matching lengths.
/// </summary>
public class World : MonoBehaviour
{
	#region Variables and Objects
	public bool worldIsDemo;
	public int chapterIndex;

	public GameObject menuPrefab;

	WordCraft wordCraftScript;

	public Transform startPoint;
	public static Transform staticStartPoint;

	public GameObject heroPrefab;
	public static GameObject staticHeroPrefab;

	public static GameObject hero;
	public static HeroController myHeroController;
	public static HeroEasterEggs myHeroEasterEggs;

	public Texture2D blackFiller;
	public Color guiColor;

	public static bool death;
	public static bool lerpCamera;

	public static Transform letterBeingTouched;
	public static Transform letterLifted;

	public LayerMask groundLayer;
	public static LayerMask staticGroundLayer;
	public LayerMask justGround;
	public static LayerMask staticJustGround;
	public LayerMask wCGround;
	public static LayerMask staticWCGround;
	public LayerMask lieCheckAssets;
	public static LayerMask staticLieCheckAssets;

	public Transform spawnParent;
	public GameObject[] spawnPrefabs;
	public Transform[] spawnPositions;
	public Transform[] mResetSpawnPositions;
	/// <summary>
	/// Live instances for each slot of spawnPrefabs. These are replaced on every reset, so stored
	/// references go stale after a respawn.
	/// </summary>
	public GameObject[] spawnObjects;

	public static List<GameObject> destroyOnDeathAdditionalGameObjects;
	public static List<GameObject> additionalGameObjects;
	public static List<GameObject> backgroundAnimations;
	/// <summary>
	/// Per slot of spawnPrefabs, whether RespawnObjects rebuilds that slot. The value is also
	/// passed to the new object's InstantiationValuesManager.resetOnDeath.
	/// </summary>
	public bool[] objectsReset;

	public GameObject[] spawnWcPrefabs;
	public Transform[] spawnWcPositions;
	public GameObject[] spawnWcObjects;
	public bool[] wcObjectsReset;

	public GameObject ambientAudioPrefab;
	public GameObject ambientAudio;
	public bool resetAmbientAudio;

	public static GameObject lettersRespawnContainer;

	public static AudioSource[] audioSources;
	public static int gameMusicIndex;

	public static bool debugHeroConfig;
	public static bool playingIntro;
	public static bool bodyAndHead;
	public static bool headBodyAndFeet;
	public static bool completeHero;

	public static List<List<GameObject>> obsoleteAssets;

	/// <summary>
	/// While true, GUIColor leaves the overlay alpha untouched, so the screen stays black until
	/// something clears this flag.
	/// </summary>
	public bool restarting;

	[HideInInspector]
	public BackgroundParallax backgroundParallax;
	public AudioSource bomberAmbient;

	public static bool raining;
	public static GameObject[] lightningMasks;

	public GameObject[] worldTriggers;
	public string triggerName;
	#endregion

	public enum LayerNames
	{
		main,
		ground,
		letter,
		ignoreCollisions
	}

	/// <summary>
	/// Filled by GetLayerIndexs in Start, so it is null for any script that reads it earlier.
	/// </summary>
	public static Dictionary<LayerNames, int> layerIndexes;

	private float guiFadeSpeed = 0.5f;

	bool firstInstantiationLoop;

	public static float mainBrightness;

	//tags
	public static string groundTag;
	public static string movingGroundTag;
	public static string letterTag;
	public static string movingLetterTag;
	public static string goldenSonarTag;
	public static string whiteBubbleSonar;

	//positions
	public static Vector3 inactiveMonstersPosition;
	public static Vector3 inactiveLettersPosition;
	public static Vector3 inactiveSonarPositions;

	//layer numbers
	public static int wcDistanceTriggerLayer;


	//general boss fight memory
	private static int fenrirFightPhase;

	public static List<string> bossFightGoldenWords;
	public static List<string> bossFightUsedGoldenWords;

	//fight pacing checkpoints
	public static bool bossFightReached;
	public static bool bossFightWon;

	public Audio baseMusicAudio;
	AmbientAudioTrigger audioSwitcher;

	ChangeCameraFocus[] cameraFocusScripts;

	public static bool heroIsIntoxicated;


	#region StartUp
	/// <summary>
	/// Statics outlive scene reloads in Unity, so each one that must not carry over from the
	/// previous level is reassigned here rather than in its declaration.
	/// </summary>
	void Awake()
	{
		CheckChapterConditions();
		InitializeStatics();

		death = false;
		lerpCamera = true;
		// The overlay starts fully opaque. The first Update therefore sees alpha 1 and spawns the
		// hero behind a black screen.
		guiColor = Color.black;
		guiColor.a = 1;
		guiFadeSpeed = 0.5f;
		letterBeingTouched = null;
		letterLifted = null;

		staticGroundLayer = groundLayer;
		staticJustGround = justGround;
		staticWCGround = wCGround;
		staticLieCheckAssets = lieCheckAssets;

		destroyOnDeathAdditionalGameObjects = new List<GameObject>();
		additionalGameObjects = new List<GameObject>();
		backgroundAnimations = new List<GameObject>();

		debugHeroConfig = false;

		obsoleteAssets = new List<List<GameObject>>();

		backgroundParallax = GetComponent<BackgroundParallax>();

		raining = false;
		lightningMasks = null;

		firstInstantiationLoop = true;

	//memory start up
		fenrirFightPhase = -1; 

	//fight pacing checkpoints
		bossFightReached = false;
		bossFightWon = false;
	}

	void Start()
	{
		GUI.depth = 0; //one in the front

		ConfigoreAudioSources();
		gameMusicIndex = 0;

		// A new menu is placed at a fixed point and loads the main menu one frame later. An
		// existing menu is switched to in-game mode and configures the starting segment's trigger.
		if(!GameObject.FindGameObjectWithTag("menu")) //if there is no menu spawn a new one
		{
			GameObject thisMenu = Instantiate(menuPrefab, new Vector3(-100, 100, 0), Quaternion.identity);
			menu = thisMenu.GetComponent<Menu>();
			menu.isDemoMenu = worldIsDemo;

		//block the stuff to avoid sonars and WC sounds to play before the hero is loaded
			restarting = true;
			StartCoroutine(ConfigureInstantiatedMenu(menu));
		}
		else //if a menu already does exist take this menu
		{
			worldTriggers[Menu.startSegment].GetComponent<WorldTriggers>().ConfigureSegment(true);
			UnloadAllPreviousTriggerPrefabs();

			menu = GameObject.FindGameObjectWithTag("menu").GetComponent<Menu>();
			menu.worldScript = this;
			restarting = false;
			menu.MenuAsGameMenu();
			menu.DefineGameMenuPoints();
		}

		menu.EnableMusicAudioSources(true);
		StartCoroutine(menu.GetHintSystemvalues());


		wordCraftScript = GetComponent<WordCraft>();

		float newBrightness = 1;
		// Chapter 2 started from its first segment gets a quarter of the sun intensity; every
		// other start uses the full multiplier. Both use the menu's brightness for the ambient
		// colour.
		if(chapterIndex == 2 && Menu.startSegment == 0)
		{
			ChangeRenderColor(new Color(Menu.brightness, Menu.brightness, Menu.brightness), 0.25f);
		}
		else
		{
			ChangeRenderColor(new Color(Menu.brightness, Menu.brightness, Menu.brightness), 1f);
		}
		mainBrightness = 0.25f;

		GetLayerIndexs();
	//world.cs and letter.cs need the tags to be defined here
		DefineTags();
		DefineInactivePositions();


		audioSwitcher = GetComponent<AmbientAudioTrigger>();


		heroIsIntoxicated = false;
		sceneLoaded = false;

		calculateLerpValue = false;
		lerpValueCalculated = false;
		lerpValueSteps = 0;
		fixedDeltaValue = 0f;
	}

	/// <summary>
	/// Searches the scene by tag on every access. If no object carries the "world" tag, the
	/// GetComponent call runs on null and throws.
	/// </summary>
	public static World Instance
	{
		get
		{
			return GameObject.FindWithTag("world").GetComponent<World>();
		}
	}

	/// <summary>
	/// Also does a tag search plus a child lookup on each access, and throws if either the world or
	/// the "level boundaries" child is missing.
	/// </summary>
	public static LevelBoundaries Boundaries
	{
		get
		{
			return GameObject.FindWithTag("world").transform.FindChild("level boundaries").GetComponent<LevelBoundaries>();
		}
	}
	#endregion
	#region OnGUI
	/// <summary>
	/// GUIColor only runs while a hero exists or the intro plays. The black texture is drawn with
	/// whatever alpha GUI.color holds, and it is skipped only once alpha is exactly 0.
	/// </summary>
	void OnGUI()
	{
		if(DeveloperCfg.ShouldHideMouseCursor())
		{
			Cursor.visible = false;
		}

		if(hero || playingIntro)
		{
			GUIColor();
		}
		
		if(guiColor.a != 0)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackFiller);
		}
	}
	#endregion

	void Update()
	{
		// These equality tests work because GUIColor clamps the alpha, so it lands exactly on 1 or
		// 0. While alpha stays at 1, everything in this branch repeats each frame, including the
		// asset unload and the save.
		if(guiColor.a == 1)
		{
			// The old hero is torn down and its camera and lightning state cleared first. The next
			// block can then spawn a replacement in the same frame.
			if(hero && !playingIntro)
			{
				Destroy(hero);
				ResetCameraFocusScripts();
				Camera.main.GetComponent<MainCamera>().AudioListenerActive(true);
				hero = null;
				myHeroController = null;
				myHeroEasterEggs = null;
				death = false;
				lerpCamera = true;
				CameraFollow.ResetCamera();
				ResetLightningMask();

				if(Menu.SpecialMusicIsPlaying())
				{
					Menu.StopSpecialMusic();
				}
			}

			if(!hero && !playingIntro && !Menu.menuActive)
			{
				lerpCamera = false;
				InstantiateHero();
				Overlay.RandomizePOSpeeds();
				Camera.main.GetComponent<MainCamera>().AudioListenerActive(false);

				// firstInstantiationLoop stays true until the overlay first drops below 0.5, so
				// the level's first hero spawn skips the object reset.
				if(!firstInstantiationLoop)
				{
				//destroy things to reset the level but only if it wasn't the first instantiation
					ResetObjects();
					wordCraftScript.ResetGoldenSonars();
					wordCraftScript.ResetWhiteBubbleSonars();
					wordCraftScript.ResetBubbleIndexes();
					WordCraft.ResetAllowedWords();
					wordCraftScript.ResetAllWcSonars();
					WordCraft.ResetEasterEggsActivationBools();
					WordCraft.worldEasterEggsScript.DestroyAllEasterEggs();
					DisplayCamera.displayCamera.enabled = false;
				}
			}

		//resetting level assets from memory to gain free space
			Resources.UnloadUnusedAssets();

			menu.SaveProgress();
			Menu.MusicVolumeUp(true, Menu.normalFadeSpeed);
		}
		else
		{
			if(guiColor.a < 0.5f)
			{
				if(!Menu.playingMusic && !Menu.menuActive && Menu.segmentNumber != 0)
				{
					PlayMusicDeaf();
				}

				firstInstantiationLoop = false;
				AllowMenu();


				if(guiColor.a == 0 && calculateLerpValue)
				{
					CalculateLerpValue();
				}
			}
		}

		// Notifies the menu once per scene, the first time the fade passes below 0.9 during menu
		// loading.
		if(!sceneLoaded && guiColor.a < 0.9f && Menu.menuIsLoading)
		{
			sceneLoaded = true;
			menu.NotifyThatLoadingSceneIsDone();
		}

		if(!worldIsDemo)
		{
			CheckMusicLengthDependentAudioSwitches();
		}

		// The developer time keys are polled only when this flag is set.
		if(DeveloperCfg.mPlayerbuild)
		{
			AccelerateTime(30f);
			SlowTime(0.1f);
		}
	}

	void AllowMenu()
	{
		bool noMenu = true;
		Menu.menuNotAllowed = noMenu;

		if(noMenu)
		{
			Menu.menuNotAllowed = false;
		}
	}

	/// <summary>
	/// Waits one frame end so the freshly instantiated menu has run its own setup before
	/// LoadMainMenu is called.
	/// </summary>
	IEnumerator ConfigureInstantiatedMenu(Menu myMenu)
	{
		yield return new WaitForEndOfFrame();
		myMenu.LoadMainMenu();
	}

	void ConfigoreAudioSources()
	{
		//prevents sonars from flying away
		audioSources = GetComponents<AudioSource>();
		for(int i = 0; i < audioSources.Length; i++)
		{
			audioSources[i].spatialBlend = 0f;
			// spatialBlend 0 makes every source on the world object play as 2D, ignoring its
			// position relative to the listener.
			audioSources[i].spread = 180;
		}
	}

	void GetLayerIndexs()
	{
		layerIndexes = new Dictionary<LayerNames, int>();

		layerIndexes.Add(LayerNames.main, 0);
		layerIndexes.Add(LayerNames.ground, 9);
		layerIndexes.Add(LayerNames.letter, 10);
		layerIndexes.Add(LayerNames.ignoreCollisions, 13);
	}

	/// <summary>
	/// T toggles between normal speed and timeIndex. Any scale other than 1 goes back to 1, so
	/// pressing T while slowed by Z returns to normal instead of accelerating.
	/// </summary>
	void AccelerateTime(float timeIndex)
	{
		if(Input.GetKeyDown(KeyCode.T))
		{
			if(Time.timeScale == 1)
			{
				Time.timeScale = timeIndex;
			}
			else
			{
				Time.timeScale = 1;
			}
		}
	}

	/// <summary>
	/// Z works like AccelerateTime. For example, with 0.1 the game runs at a tenth of normal speed
	/// until Z or T is pressed again.
	/// </summary>
	void SlowTime(float timeIndex)
	{
		if(Input.GetKeyDown(KeyCode.Z))
		{
			if(Time.timeScale == 1)
			{
				Time.timeScale = timeIndex;
			}
			else
			{
				Time.timeScale = 1f;
			}
		}
	}

	void TriggerSlowMotion(float slowMotionIndex)
	{
		if(Input.GetKeyDown(KeyCode.G))
		{
			if(Time.timeScale == 1)
			{
				Time.timeScale = slowMotionIndex;
			}
			else
			{
				Time.timeScale = 1f;
			}
		}
	}

	/// <summary>
	/// These four properties forward to the menu's tables. They hold whatever the menu has loaded,
	/// and World keeps no copy.
	/// </summary>
	public static Dictionary<string, GameObject> letterPrefabs
	{
		get
		{
			return Menu.letterPrefabs;
		}
	}

	public static Dictionary<string, Sprite> letterSprites
	{
		get
		{
			return Menu.letterSprites;
		}
	}

	public static Dictionary<string, Sprite> georgiaLetterSprites
	{
		get
		{
			return Menu.georgiaLetterSprites;
		}
	}
	public static string[] letterStrings
	{
		get
		{
			return Menu.letterStrings;
		}
	}

	/// <summary>
	/// Unloads trigger prefabs of every segment before the current one. For example, segmentNumber
	/// 3 calls triggers 0, 1 and 2, then frees the unused assets.
	/// </summary>
	void UnloadAllPreviousTriggerPrefabs()
	{
		if(Menu.segmentNumber > 0)
		{
			for(int i = 0; i < Menu.segmentNumber; i++)
			{
				worldTriggers[i].GetComponent<WorldTriggers>().UnloadTriggerPrefabs(0);
			}

			Resources.UnloadUnusedAssets();
		}
		
	}

	void ChapeterOneSegmentOneBools()
	{
		headBodyAndFeet = false;
		completeHero = false;
		bodyAndHead = false;
	}

	void CompleteHeroBools()
	{
		headBodyAndFeet = false;
		completeHero = true;
		bodyAndHead = false;
	}

	/// <summary>
	/// Runs in Awake before the menu is configured, so it reads Menu.startSegment as left by the
	/// previous scene or menu.
	/// </summary>
	void CheckChapterConditions()
	{
		if(Menu.startSegment == 0)
		{
			playingIntro = true;
		}

		if(chapterIndex == 0 && !worldIsDemo)
		{
			ChapeterOneSegmentOneBools();
		}
		else
		{
			CompleteHeroBools();
		}
	}

	/// <summary>
	/// Makes each existing mask fully transparent white. Masks destroyed since the array was set
	/// are skipped.
	/// </summary>
	void ResetLightningMask()
	{
		if(lightningMasks != null)
		{
			foreach(GameObject mask in lightningMasks)
			{
				if(mask)
				{
					Color newColor = new Color();
					newColor = Color.white;
					newColor.a = 0;

					mask.GetComponent<SpriteRenderer>().color = newColor;
				}
			}
		}
	}

	public void PlayMusicDeaf()
	{
		Menu.PlayMusicDeaf();
	}

	void InitializeStatics()
	{
		staticHeroPrefab = heroPrefab;
		staticStartPoint = startPoint;
	}

	#region Spawning Control
	/// <summary>
	/// Uses the static prefab and start point copied in Awake. A fear effect recorded through
	/// SetFearEffectWasActive carries over to the new hero and camera.
	/// </summary>
	void InstantiateHero()
	{
		hero = Instantiate(staticHeroPrefab, staticStartPoint.position, Quaternion.identity);
		myHeroController = hero.GetComponent<HeroController>();
		myHeroEasterEggs = hero.GetComponent<HeroEasterEggs>();

		CameraFollow.hero = hero.transform;

		death = false;

		MainCamera myMainCamera = Camera.main.GetComponent<MainCamera>();

		if(HintSystem.Instance)
		{
			HintSystem.Instance.OnInstantiateHero();
		}

		if(fearEffectWasActive)
		{
			myHeroController.isIntoxicated = true; //this turns off director AI and POV state
			myMainCamera.StartStingEffect();
			myMainCamera.ActivateLettersStingEffect(true);
		}
		else
		{
			myMainCamera.ResetStingEffect();
			myMainCamera.ActivateLettersStingEffect(false);
		}

		myMainCamera.ActivatePastEffect(false);
	}

	/// <summary>
	/// Fading to black runs twice as fast as fading in. With guiFadeSpeed 0.5, alpha rises by
	/// deltaTime per frame (about 1 s to black) and falls by half that (about 2 s to clear).
	/// </summary>
	void GUIColor()
	{
		if(!restarting)
		{
			if(death)
			{
				if(guiColor.a != 1)
				{
					guiColor.a = Mathf.Clamp(guiColor.a + Time.deltaTime * guiFadeSpeed * 2, 0f, 1f);
					GUI.color = guiColor;
				}
			}
			else
			{
				if(guiColor.a != 0)
				{
					guiColor.a = Mathf.Clamp(guiColor.a - Time.deltaTime * guiFadeSpeed, 0f, 1f);
					GUI.color = guiColor;
				}
			}
		}
	}

	#endregion
	#region Spawning Methods
	/// <summary>
	/// Extra death-reset objects are destroyed before the spawn slots are rebuilt, then the
	/// word-craft slots, then the ambient audio if enabled.
	/// </summary>
	void ResetObjects()
	{
		DestroyDeathResetAdditionalObjects();
		RespawnObjects();
		RespwanWcObjects();

		if(resetAmbientAudio)
		{
			RespawnAmbientAudio();
		}
	}

	public void SetResetSpawnPositions(Transform[] _positions)
	{
		mResetSpawnPositions = _positions;
	}

	public void SafeInstantiationBools(int spawnPrefabIndex, bool reset)
	{
		if(spawnObjects[spawnPrefabIndex] != null && spawnObjects[spawnPrefabIndex].GetComponent<InstantiationValuesManager>())
		{
			spawnObjects[spawnPrefabIndex].GetComponent<InstantiationValuesManager>().resetOnDeath = reset;
		}
	}
	
	void SafeInstantiationIndexes(int spawnPrefabIndex)
	{
		if(spawnObjects[spawnPrefabIndex] != null && spawnObjects[spawnPrefabIndex].GetComponent<InstantiationValuesManager>())
		{
			spawnObjects[spawnPrefabIndex].GetComponent<InstantiationValuesManager>().instantiationIndex = spawnPrefabIndex;
		}
	}
	
	/// <summary>
	/// Writes the slot index and reset flag into the new object's components so it can refer back
	/// to its slot in spawnObjects. This runs right after the slot is re-instantiated.
	/// </summary>
	public void SafeInstantiationValues(int spawnPrefabIndex, bool reset) 
	{
		if(spawnObjects[spawnPrefabIndex].GetComponent<ActivationTrigger>())
		{
			spawnObjects[spawnPrefabIndex].GetComponent<ActivationTrigger>().spawnArrayIndex = spawnPrefabIndex;
		}
		
		SafeInstantiationBools(spawnPrefabIndex, reset);
		SafeInstantiationIndexes(spawnPrefabIndex);
	}
	
	void DeparentLetters(LetterBehaviour[] thisLetterBehaviours)
	{
		for(int i = 0; i < thisLetterBehaviours.Length; i++)
		{
			if(thisLetterBehaviours[i].enabled)
			{
				//make the letter visible, parent it back to its original parent
				//and reset its trigger core script
				thisLetterBehaviours[i].keepAlienParenthood = false;
				thisLetterBehaviours[i].ParentToOriginalParent(true);
				thisLetterBehaviours[i].letterScript.RemoveFromWCForEver();
			}
		}
	}
	
	void ParentToOriginalParent(LetterBehaviour letterBehaviour)
	{
		letterBehaviour.ParentToOriginalParent(true);
	}
	
	/// <summary>
	/// Letters inside the object are returned to their own parents before Destroy, so they survive
	/// it. Destroy takes effect at the end of the frame, so the untagging keeps tag searches from
	/// finding the object until then.
	/// </summary>
	public void CheckChildrenLettersAndDestroy(GameObject myGameObject)
	{
		if(myGameObject)
		{
			LetterBehaviour[] thisLetterBehaviours = myGameObject.GetComponentsInChildren<LetterBehaviour>();
			
			//check if it is the 3rd child, that has to be parented to its master letter before deparenting it from this prefab
			if(myGameObject.GetComponent<LetterChilds>())
			{
				// The master letter is reparented first, before the remaining enabled letters are
				// handled.
				ParentToOriginalParent(myGameObject.GetComponent<LetterChilds>().masterLetter.GetComponent<LetterBehaviour>());
			}
			
			//deparent remaining
			if(thisLetterBehaviours.Length > 0)
			{
				DeparentLetters(thisLetterBehaviours);
			}
			
			myGameObject.tag = "Untagged"; //set the tag to untagged to avoid any unexpected results while destroying the object
			Destroy(myGameObject);
		}
	}
	
	/// <summary>
	/// For each flagged slot, a word-craft letter is first detached from word craft and its sonars.
	/// The old object is then destroyed and a fresh prefab is spawned at the slot's position and
	/// parented under spawnParent.
	/// </summary>
	void RespawnObjects()
	{
		for(int i = 0; i < spawnPrefabs.Length; i++)
		{
			if(objectsReset[i])
			{
				if(ObjectIsWCLetter(spawnObjects[i]))
				{
					Letter myLetter = spawnObjects[i].GetComponentInChildren<Letter>();
					
					if(myLetter.goldenSonar || myLetter.whiteBubbleSonar)
					{
						myLetter.letterBehaviour.ResetSonarsHWcI();
					}
					
					myLetter.RemoveFromWCForEver();
					
					//check if the letter is not parented to the original parent and reset
					if(myLetter.letterBehaviour.thisTransform.parent != myLetter.letterBehaviour.originalParent)
					{
						myLetter.letterBehaviour.thisTransform.parent = myLetter.letterBehaviour.originalParent;
					}
				}
				
				// Non-null entries replace the spawn position of the same index. For example,
				// {null, P} changes only slot 1, and the change persists for later resets.
				if(mResetSpawnPositions != null)
				{
					for(int ix = 0; ix < mResetSpawnPositions.Length; ix++)
					{
						if(mResetSpawnPositions[ix] != null)
						{
							spawnPositions[ix] = mResetSpawnPositions[ix];
						}
					}
				}
				
				CheckChildrenLettersAndDestroy(spawnObjects[i]); //destroy the old
				spawnObjects[i] = Instantiate(spawnPrefabs[i], spawnPositions[i].position, spawnPositions[i].rotation); //instantiate the new
				spawnObjects[i].transform.parent = spawnParent; //parent the new in hierarchy
				
				//refresh values
				SafeInstantiationValues(i, objectsReset[i]);
			}
		}
	}
	
	/// <summary>
	/// Only slots with a prefab and a reset flag are rebuilt, but wcActivated is cleared for every
	/// slot. WordCraft.wcActivated must therefore have at least as many entries as spawnWcPrefabs.
	/// </summary>
	void RespwanWcObjects()
	{
		for(int i = 0; i < spawnWcPrefabs.Length; i++)
		{
			if(spawnWcPrefabs[i] && wcObjectsReset[i])
			{
				CheckChildrenLettersAndDestroy(spawnWcObjects[i]); //destroy the old
				spawnWcObjects[i] = Instantiate(spawnWcPrefabs[i], spawnWcPositions[i].position, spawnWcPositions[i].rotation); //instantiate the new
				spawnWcObjects[i].transform.parent = spawnParent; //parent the new in hierarchy
				
				//all the reset has to happen here and not in playerMoved since it is being manipulated by other scripts
				//and need to be reset before any WC call
				WordCraft.ResetWCForObject(i);
			}
			WordCraft.wcActivated[i] = false; //make the assets unwordcraftable again
		}
		// The array is published after the loop so WordCraft sees the new instances, not the
		// destroyed ones.
		WordCraft.staticWCAssets = spawnWcObjects;
	}
	
	/// <summary>
	/// Replaces the ambient object with a new instance parented to the world at the origin. With no
	/// prefab, the old one is only destroyed.
	/// </summary>
	void RespawnAmbientAudio()
	{
		if(ambientAudio)
		{
			Destroy(ambientAudio);
		}
		
		if(ambientAudioPrefab)
		{
			GameObject new1 = Instantiate(ambientAudioPrefab, Vector3.zero, Quaternion.identity);;
			new1.transform.parent = transform;
			ambientAudio = new1;
		}
	}
	
	void DestroyDeathResetAdditionalObjects()
	{
		if(destroyOnDeathAdditionalGameObjects.Count > 0)
		{
			foreach(GameObject myGameObject in destroyOnDeathAdditionalGameObjects)
			{
				if(ObjectIsWCLetter(myGameObject))
				{
					myGameObject.GetComponentInChildren<Letter>().RemoveFromWCForEver();
				}
				CheckChildrenLettersAndDestroy(myGameObject);
			}
			
			// The list is replaced rather than cleared, so any code still holding the old list
			// reference keeps the destroyed entries.
			destroyOnDeathAdditionalGameObjects = new List<GameObject>();
		}
	}

	/// <summary>
	/// Forces the full hero and skips the intro, so the next Update with an opaque overlay spawns a
	/// complete hero.
	/// </summary>
	public static void DebugHeroInstantiation()
	{		
		completeHero = true;
		debugHeroConfig = true;
		playingIntro = false;

		Camera.main.depth = 1f;
	}
	
	/// <summary>
	/// True only when the object exists and the first Letter found in its children has
	/// addLetterToWc set.
	/// </summary>
	public static bool ObjectIsWCLetter(GameObject gameObject)
	{
		bool letter = false;
		
		if(gameObject && gameObject.transform.GetComponentInChildren<Letter>())
		{
			Letter myLetter = gameObject.transform.GetComponentInChildren<Letter>();
			if(myLetter.addLetterToWc)
			{
				letter = true;
			}
		}
		
		return letter;
	}
	#endregion

	void DefineTags()
	{
		groundTag = "ground";
		movingGroundTag = "moving_ground";
		letterTag = "letter";
		movingLetterTag = "moving_letter";
		goldenSonarTag = "golden_sonar";
		whiteBubbleSonar = "white_bubble_sonar";
	}

	void DefineInactivePositions()
	{
		inactiveMonstersPosition = new Vector3(-200, -500, 0);
		inactiveLettersPosition = new Vector3(-200, -150, 0);
	}

	void GetLayerNumbers()
	{
		wcDistanceTriggerLayer = 29;
	}

	//for bosses, we use this methods
	public static void MemorizePhase(int phase)
	{
		fenrirFightPhase = phase;
	}
	
	public static int GetMemorizedPhase()
	{
		return fenrirFightPhase;
	}

	/// <summary>
	/// The sun intensity changes only together with a new ambient colour. A call with the current
	/// colour and a different multiplier does nothing.
	/// </summary>
	public static void ChangeRenderColor(Color newColor, float sunLightMultiplicator)
	{
		if(RenderSettings.ambientLight != newColor)
		{
			RenderSettings.ambientLight = newColor;
			SunLight.ChangeLightIntensity(sunLightMultiplicator);
		}
	}


	void SwitchMusicClip(int newMusicIndex, float crossFadeTimeInSeconds)
	{
		audioSwitcher.newMusicIndex = newMusicIndex;
		audioSwitcher.crossFadeTimeInSeconds = crossFadeTimeInSeconds;
		audioSwitcher.CrossFadeMainAudio();
	}

	/// <summary>
	/// In chapter 1, segment 0, the music crossfades to clip 1 over 3 seconds once clip 0 has less
	/// than 5 seconds left. For example, a 120 s clip triggers the switch after 115 s of play time.
	/// </summary>
	public void CheckMusicLengthDependentAudioSwitches()
	{
		switch(chapterIndex)
		{
		case 1:
			switch(Menu.segmentNumber)
			{
			case 0:
				if(Menu.MusicIsPlaying(baseMusicAudio.audioClips[0]))
				{
					if(Menu.MusicPlayTime() > baseMusicAudio.audioClips[0].length - 5)
					{
						SwitchMusicClip(1, 3);
					}
				}
			break;
			}
		break;
		}
	}

	
	private Menu menu;

	bool sceneLoaded;

	#region Camera Focus
	/// <summary>
	/// The scripts are collected on the first call and reused afterwards, so focus scripts created
	/// later are not reset.
	/// </summary>
	private void ResetCameraFocusScripts()
	{
		if(cameraFocusScripts == null)
		{
			cameraFocusScripts = FindObjectsOfType<ChangeCameraFocus>();
		}
		
		foreach(ChangeCameraFocus focusScript in cameraFocusScripts)
		{
			focusScript.ResetTrigger();
		}
	}
	#endregion
	
#region debug get Lerp Value
	bool calculateLerpValue;
	static bool lerpValueCalculated;
	
	int lerpValueSteps;
	
	public static float fixedDeltaValue;
	
	void StartLerpValueCalculation()
	{
		calculateLerpValue = true;
	}
	
	/// <summary>
	/// Sums deltaTime over 60 frames, averages it and truncates to four decimals. For example, a
	/// sum of 1.0017 gives 0.016695, then 0.0166.
	/// </summary>
	void CalculateLerpValue()
	{
		fixedDeltaValue += Time.deltaTime;
		lerpValueSteps++;
		
		if(lerpValueSteps == 60)
		{
			fixedDeltaValue /= 60;
			Debug.Log(fixedDeltaValue);
			fixedDeltaValue = (int)(fixedDeltaValue * 10000f) / 10000f;
			Debug.Log(fixedDeltaValue);
			calculateLerpValue = false;
			lerpValueCalculated = true;
		}
	}
	
	/// <summary>
	/// Before CalculateLerpValue has finished, this returns the live frame delta; afterwards it
	/// returns the stored average.
	/// </summary>
	public static float DeltaValue()
	{
		float value = Time.deltaTime;
		
		if(lerpValueCalculated)
		{
			value = fixedDeltaValue;
		}
		
		return value;
	}
#endregion
	
	/// <summary>
	/// Returns whatever currently occupies the slot, which is replaced on each reset.
	/// </summary>
	public GameObject GetAssetFromActualTrigger(int assetIndex)
	{
		return spawnObjects[assetIndex];
	}
	
	bool fearEffectWasActive;
	
	/// <summary>
	/// Stores the flag for the next InstantiateHero; the current hero is not changed.
	/// </summary>
	public void SetFearEffectWasActive(bool condition)
	{
		if(fearEffectWasActive != condition)
		{
			fearEffectWasActive = condition;
		}
	}

}
