/*
 * Drives the game's title menu and in-game pause menu with Unity's immediate-mode GUI. OnGUI draws
 * the screen chosen by the current MenuType and SubMenuType. Update reads input, moves
 * selectionIndex through the active menu points and runs the chosen action. Start computes all
 * screen-relative sizes, loads saved progress and starts the logo coroutine; until the last
 * drawLogos flag is cleared, Update stops at its guards and OnGUI shows only the startup logos.
 * Menu lists are rebuilt into the used* arrays whenever the level changes, and GoBackToMainMenu
 * and GoBackToSettings restore the remembered selection. Progress and settings go through
 * SaveGameWrapper, scene changes pass through an empty manager scene while this object survives
 * loads, and static members share chapter/segment state and the AudioSources at indices 0 to 3
 * with other scripts.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
	/// <summary>
	/// Divisor for the first menu point's offset in the menu square; see
	/// AsignMenuPointVerticalPositions.
	/// </summary>
	private const float firstMenuPointPosition = 1.9f;

	/// <summary>
	/// Negative and subtracted in AsignMenuPointVerticalPositions, so it adds 7 pixels of gap
	/// between consecutive menu points.
	/// </summary>
	private const int menuPointsVerticalDistance = -7;

	public enum MenuType
	{
		MAIN_MENU,
		GAME_MENU
	}

	public enum SubMenuType
	{
		NONE,
		CONTROLS,
		CHAPTER_SELECTION,
		CREDITS,
		HINT,
		SETTINGS,
		BRIGHTNESS,
		SCRAPBOOK,
		RESET_ALL_PROGRESS,
		STATS
	}

	/// <summary>
	/// Values 0 to 15 index the activeMenupoints and menuPoints texture arrays, so their order must
	/// match those arrays. NOTHING fills the unused parameters of DefineUsedMenuPoints and is never
	/// looked up while menuPointsCount excludes it.
	/// </summary>
	public enum MenuPointIndex
	{
		START,
		CONTINUE,
		CONTROLS,
		RESTART,
		SETTINGS,
		MAIN_MENU,
		CHAPTER_SELECTION,
		CREDITS,
		SCRAPBOOK,
		EXIT,
		RESUME,
		BRIGHTNESS,
		RESETPROGRESS,
		WORLDSCRAMBLER_ON_OFF,
		STATS,
		GRAPHICS_SETTINGS,
		NOTHING = -1
	}

	/// <summary>
	/// MAIN_MENU on the title screen; Start switches it to GAME_MENU when a world object exists,
	/// but MenuIsGameMenu also requires gameStarted.
	/// </summary>
	public MenuType menuType;
	/// <summary>
	/// Screen open below the top-level list; NONE means the top-level list itself is shown.
	/// </summary>
	private SubMenuType subMenuType;
	private Transform myTransform;
	public World worldScript;
	private Vector2 acceptSize;

	public Texture2D[] logos;
	public Texture2D allOtherLogos;
	private Vector2 allOtherLogosSize;
	private int allOtherLogosVerticalPosition;

	/// <summary>
	/// Number of valid entries in the used* arrays; callers set it before DefineUsedMenuPoints
	/// allocates them. OnGUI also sets it to 2 as a one-shot marker during the restart fade.
	/// </summary>
	private int menuPointsCount;
	/// <summary>
	/// Texture drawn for each slot: the active or inactive variant from the two arrays below,
	/// swapped when selectionIndex moves.
	/// </summary>
	private Texture2D[] usedMenuPoints;
	private Texture2D[] usedActiveMenuPoints;
	private Texture2D[] usedInactiveMenuPoints;
	/// <summary>
	/// Highlighted and normal textures indexed by MenuPointIndex; the GRAPHICS_SETTINGS and
	/// WORLDSCRAMBLER_ON_OFF entries are overwritten at run time to show the current setting.
	/// </summary>
	public Texture2D[] activeMenupoints;
	public Texture2D[] menuPoints;
	public Texture2D[] controls;
	public Rect[] controlsRect;
	public Texture2D[] acceptButtons;
	public Texture2D[] backButtons;

	public Texture2D[] sliderSprites;
	public Texture2D[] sliderSpritesVertical;
	private Vector3[] sliderSpritesSizes;
	private Vector2[] settingsSpritesPositions;

	public Texture2D backGroundTexture;

	public MenuSegmentCuts menuSegmentCuts;

	private Vector2 screenSize;

	private Vector2[] textSize;
	private Vector2[] controlsSize;
	private Vector2[] controlsPosition;
	private Vector2[] backSizes;
	/// <summary>
	/// Side of the square menu area, 1.2 times the screen height; most layout values are fractions
	/// of it.
	/// </summary>
	private int menuSize;

	private int[] menuPointHorizontalPosition;
	private int[] menuPointVerticalPosition;
	/// <summary>
	/// MenuPointIndex value per slot, read by SwitchMenuActions to decide what the selected slot
	/// does.
	/// </summary>
	private int[] menuIndexes;

	private Vector2 normalLogoSize;
	private Rect normalLogo;
	private Rect demoSize;

	private Vector2 smallLogoSize;
	private Rect smallLogo;

	private int bravolixLogoSize;
	private int bravolixLogoHalfSize;

	private Rect menuRectangle;
	private Rect settingsGroup;
	private Rect creditsRectangle;
	private int creditsStartPosition;
	private int horizontalMenuCenter;
	private int creditsEndLogoVerticalPosition;
	private int tradeMarksVerticalPosition;

	/// <summary>
	/// One frame array per ink line, loaded once by GetInkLineSprites; frame counts come from
	/// inkLineSpritesCount.
	/// </summary>
	private List<Texture2D[]> inkLineSprites;
	private int[] inkLineSpritesCount;
	private Vector2[] inkLinesSizes;
	private Vector2[] inkLinePositions;
	private int[] inkLineAnimationIndexes;
	private float[] inkLineAnimationTime;
	private bool startInkTimer;
	/// <summary>
	/// Counts up to one second after ResetInkTimer; splatters are drawn only once it reaches
	/// exactly 1.
	/// </summary>
	private float inkTimer;

	/// <summary>
	/// Highlighted slot in the current list, kept between 0 and menuPointsCount-1 by
	/// GoThroughIndexes.
	/// </summary>
	private int selectionIndex;
	/// <summary>
	/// Static so other scripts can tell whether the menu is open; menuWasActive follows it one
	/// frame later through MenuWasActive.
	/// </summary>
	public static bool menuActive;
	public static bool menuWasActive;
	public bool drawBackground;
	public bool drawMenuPoints;
	private bool drawNothing;
	/// <summary>
	/// One flag per startup logo, cleared in order by DrawLogosFor; the last flag being false means
	/// startup is over.
	/// </summary>
	private bool[] drawLogos;
	private Rect[] startLogoRectangles;
	private bool drawInkSplatters;

	public float tempSizeDivider;
	public Vector2 tempPositionDevider;

	/// <summary>
	/// Shared by the static audio helpers: index 0 menu music, 1 menu sound effects, 2 game music,
	/// 3 special music, as used in this class.
	/// </summary>
	public static AudioSource[] audioSources;
	/// <summary>
	/// Set by GoToRestartMenu so OnGUI fades the background in and later reactivates the menu.
	/// </summary>
	private static bool restartmenu;
	private static Color guiColor;
	private static float menuFadeSpeed;
	/// <summary>
	/// Segment where the next load begins; set from the chosen or saved segment before
	/// LoadEmptyScene.
	/// </summary>
	public static int startSegment;

	public GameObject letterBCachePrefab;
	public Transform[] letterCachePositions;
	public string version;

	public GameObject contrastSpritesPrefab;
	private GameObject contrastSprites;
	public static bool contrastSpritesActive;

	/// <summary>
	/// Offset from -0.5 to 0.5 tied to the brightness slider; gamma, unlike tmpGamma, changes only
	/// when the brightness screen is confirmed.
	/// </summary>
	public static float brightness = 0f;
	public static float gamma;
	public static float tmpGamma;

	private string[] chapterName;

	/// <summary>
	/// Current chapter (0 is the prologue) and the segment inside it, shared statically with
	/// gameplay code and written back through UpdateMenu.
	/// </summary>
	public static int chapterNumber;
	public static int segmentNumber;
	/// <summary>
	/// Fractional position used while a direction is held on chapter selection; segmentNumber is
	/// taken from its floor or ceiling.
	/// </summary>
	public static float segmentNumberInterpolation = 0;
	public static int scramblerUsedCount = 0;

	/// <summary>
	/// Values last written to or read from storage; SaveProgress compares against them to skip
	/// redundant writes.
	/// </summary>
	private int lastSavedChapterNumber;
	private int lastSavedSegmentNumber;
	private int lastSavedSegmentsAchieved;

	private bool drawVersion;
	private bool sizesDefined;

	public Texture2D debugDot;

	public GUISkin settingsStyle;

	public static bool musicVolumeDown;
	public static bool musicVolumeUp;
	public static float normalFadeSpeed;
	public static float volumeChangeSpeed;
	public static bool playingMusic;

	private static bool specialMusicVolumeDown;
	private static bool specialMusicVolumeUp;
	private static int specialMusicVolumeIndex;
	private static float specialMusicVolumeChangeSpeed;

	public float chapterMenuSpeed = 1.0f;

	public GameObject loadingObject;
	public static bool menuIsLoading;

	/// <summary>
	/// Highest segment index per chapter, so chapter i has chapterSegmentMaxIndex[i]+1 segments.
	/// </summary>
	int[] chapterSegmentMaxIndex;

	/// <summary>
	/// High-water mark of ActualSegmentIndex; chapter selection cannot move right beyond it.
	/// </summary>
	public int segmentsAchieved;
	/// <summary>
	/// Blocks PlayerRequestedMenuActivation while scenes load or the restart sequence runs.
	/// </summary>
	public static bool menuNotAllowed;
	public GameObject creditsTranslationsPrefab;

	private GUIStyle myStyle;
	int creditsBigTextSize;
	int creditsNormalTextSize;
	int creditsBigSpacing;
	int creditsNormalSpacing;
	int creditsBrakeLineSpacing;
	float creditsAnimationTimer;

	private string[] creditsTranslations;

	public static string[] letterStrings;

	public static Dictionary<string, GameObject> letterPrefabs;
	public static Dictionary<string, Sprite> letterSprites;
	public static Dictionary<string, Sprite> georgiaLetterSprites;

	public static DateTime timeAtStart;

	private static Menu instance;

	public static float screenRatio;

	public Texture2D[]	backgrounds;

	SliderGUI mBrightnessSlider;
	SliderGUI mGammaSlider;
	SliderGUI mWordsSlider;

	float mMyTimeSinceLastFrame;
	float mMyTimeLastFrame;

	public static bool wordScramblerTutButtonTextShownDone;

	public bool isDemoMenu = false;

	/// <summary>
	/// Build indices of the empty manager scene loaded between the menu and a chapter, for the full
	/// game and the demo.
	/// </summary>
	private int mainEmptySceneManagerIndex;
	private int demoEmptySceneManagerIndex;
	public static bool loadingMainMenu;

	private HintSystem myHintSystem;
	private Camera hintSystemCamera;
	private float hintSystemCameraDepth;
	private float hintSystemCameraSize;
	/// <summary>
	/// Camera depth and size applied while the hint screen is shown; the originals saved beside
	/// them are restored by HideHint.
	/// </summary>
	private float hintSystemMenuWiiUCameraDepth;
	private float hintSystemMenuWiiUCameraSize;
	private bool hintSystemCameraWasEnabled;

	private bool demoInstallationExpired;
	private Rect mMenuRectAspect;

	private int konamiCurrentIndex;
	private float konamiCodeTimer;

	public Vector2 debugPositionDevider;
	public Vector2 debugSizeDevider;

	/// <summary>
	/// Prologue segment holding the word scrambler tutorial, picked by SetTutorialSegmentNumber.
	/// </summary>
	private int mainWSTutorialSegmentNumber;
	private int demoWSTutorialSegmentNumber;
	public static int wSTutorialSegmentNumber;

	private float mTextHeight;

	public Texture2D[] mBrightnessCompare;
	public Material mBrightnessShaderEffekt;
	private Rect mBrightnessCompareRect;

	public static Lexicon mLexicon;

	/// <summary>
	/// The gamma slider spans mBrightnessMiddle ± mBrightnessRange, 0.9 to 1.6; the middle 1.25
	/// maps to slider value 0.5.
	/// </summary>
	private float mBrightnessMiddle = 1.25f;
	private float mBrightnessRange = 0.35f;

	/// <summary>
	/// -1 means the scrapbook layout must be recomputed, which DrawMenu does through
	/// CalculateQuotationPages.
	/// </summary>
	int mScrapBookFontSize = -1;

	public static bool gameStarted = false;

	/// <summary>
	/// Lazily finds the object tagged "menu" and caches its Menu component; returns null while no
	/// such object exists.
	/// </summary>
	public static Menu Instance
	{
		get
		{
			if(!instance)
			{
				GameObject tempObject = GameObject.FindWithTag("menu");
				if(tempObject)
				{
					instance = tempObject.GetComponent<Menu>();
				}
			}
			return instance;
		}
	}


	/// <summary>
	/// Sets defaults that Start and the drawing code read later, such as letterStrings, gamma at
	/// the slider middle and the lexicon used by the stats screen.
	/// </summary>
	private void Awake()
	{
		// Menu drawing is offset into the aspect-corrected viewport reported by AspectUtility;
		// OnChangeResolution recomputes it.
		mMenuRectAspect = new Rect(AspectUtility.xOffset, AspectUtility.yOffset, AspectUtility.screenWidth, AspectUtility.screenHeight);
		MenuAsMainMenu();
		SubMenuAsNone();
		myTransform = transform;
		startSegment = 0;
		menuNotAllowed = false;
		myStyle = new GUIStyle();
		creditsAnimationTimer = 0;

		// Lowercase a to z, the keys used by GetLetterPrefabs and GetLetterSprites.
		letterStrings = new string[]{"a","b","c","d","e","f","g","h","i","j","k","l","m","n","o","p","q","r","s","t","u","v","w","x","y","z"};

		segmentNumberInterpolation = segmentNumber;

		AchievementWrapper.getInstance();
		SaveGameWrapper.getInstance();
		gamma = mBrightnessMiddle;
		mStatsScrollPosition = new Vector2(0,0);

		// Two empty logo slots that the two SetAnimated...Logo methods fill before DrawLogos can
		// show them.
		mLogos = new GameObject[2];
		mQuoatesFoundPerChapter = new int[4];

		mDarkGreyColor = new Color(0.27f,0.27f,0.27f);
		mAnyKeyColor = new Color(0,0,0);
		// Word list used by SubMenuAsStats to filter the stored found words.
		mLexicon = new Lexicon("Dictionary/en-bilals.dict","Dictionary/en-US-antonyms.dic");
	}

	void Start()
	{
		if(demoInstallationExpired)
		{
			return;
		}

		// Recomputes the layout whenever ScreenManager reports a resolution change.
		ScreenManager.GetInstance().RegisterCallback(OnChangeResolution);

		// Full game: four chapters with highest indices 8, 9, 15 and 12, 48 segments in all; the
		// demo has one chapter of 10 segments.
		if(!MenuIsDemoMenu())
		{
			chapterSegmentMaxIndex = new int[]{8,9,15,12};
		}
		else
		{
			chapterSegmentMaxIndex = new int[]{9};
		}
		// Makes OnGUI paint black until DrawLogosFor shows the first logo.
		drawNothing = true;
		startLogoRectangles = new Rect[2];
		screenSize = new Vector2(AspectUtility.screenWidth, AspectUtility.screenHeight);
		// Must run before GetInkLineSprites and DefineUsedMainMenuPoints, which read
		// normalLogoSize, mTextHeight and menuSize computed here.
		DefineAllSizes();
		drawBackground = true;
		InitializeDrawLogosBools();
		// The duration passed here is replaced per logo inside DrawLogosFor.
		StartCoroutine(DrawLogosFor(4.0f));
		SetStartParameters();

		audioSources = GetComponents<AudioSource>();

		// A world object at start means the menu lives in a game scene, so it becomes the pause
		// menu once gameStarted is set.
		GameObject tempWorldObject = GameObject.FindGameObjectWithTag("world");
		if (tempWorldObject)
		{
			worldScript = tempWorldObject.GetComponent<World>();
			MenuAsGameMenu();
		}

		selectionIndex = 0;
		gameStarted = false;
		menuActive = true;
		menuWasActive = true;
		GetInkLineSprites(true);
		inkTimer = 0;
		restartmenu = false;
		guiColor = Color.black;
		menuFadeSpeed = 0;

		string prologueTitle = "Prologue";
		chapterName = new string[]
		{
			prologueTitle,
			"Chapter 1",
			"Chapter 2",
			"Chapter 3"
		};

		// Zeroed first so progress stays at zero when storage lacks any of the three progress
		// keys.
		SetInitialChapterAndSegment();

		LoadProgress();

		// A developer option unlocks every segment; otherwise the stored high-water mark is used,
		// or 0 for a fresh save.
		if(DeveloperCfg.ShouldHaveAccessToAllSegments())
		{
			segmentsAchieved = TotalSegmentCount();
			SaveGameWrapper.getInstance().SetInt("achievedSegments", segmentsAchieved);
		}
		else if (SaveGameWrapper.getInstance().HasKey("achievedSegments"))
		{
			segmentsAchieved = SaveGameWrapper.getInstance().GetInt("achievedSegments");
		}
		else
		{
			segmentsAchieved = 0;
		}

		// Depends on segmentsAchieved just set: with 0 the title list offers only start, settings
		// and exit.
		DefineUsedMainMenuPoints();
		drawVersion = true;
		sizesDefined = false;

		// Sets the fade-up direction; the speed passed here is replaced by the next line.
		MusicVolumeUp(true, 1);
		volumeChangeSpeed = 0.3f;
		normalFadeSpeed = 0.3f;

		wordScramblerTutButtonTextShownDone = false;

		creditsTranslations = GetCreditsTranslations();

		mainEmptySceneManagerIndex = 6;
		demoEmptySceneManagerIndex = 2;

		loadingMainMenu = false;

		numberOfFixedUpdatesPassed = 0;

		mainWSTutorialSegmentNumber = 5;
		demoWSTutorialSegmentNumber = 4;
		// Runs SetTutorialSegmentNumber by name at the end of this frame.
		StartCoroutine(myClasses.Wait.CallMethodAtEndFrame("SetTutorialSegmentNumber",gameObject));
		// Apply the loaded scrambler and graphics settings to the settings menu textures.
		SwitchWorldScramblerOnOff();
		SetGraphicSettingsImage();
	}

	/// <summary>
	/// Rebuilds every size from the new viewport, clears the cached scrapbook font size, then
	/// rebuilds the list on screen so its text sizes and positions match.
	/// </summary>
	void OnChangeResolution()
	{
		mMenuRectAspect = new Rect(AspectUtility.xOffset, AspectUtility.yOffset, AspectUtility.screenWidth, AspectUtility.screenHeight);
		screenSize = new Vector2(AspectUtility.screenWidth, AspectUtility.screenHeight);
		mScrapBookFontSize = -1;
		DefineAllSizes();
		if(SubMenuIsSettings())
		{
			GoBackToSettings();
		}
		else if(MenuIsGameMenu())
		{
			DefineGameMenuPoints();
		}
		else
		{
			DefineUsedMainMenuPoints();
		}
	}

	private void OnGUI()
	{
		if(DeveloperCfg.ShouldHideMouseCursor())
		{
			Cursor.visible = false;
		}

		// Everything below is drawn relative to the aspect-corrected viewport.
		GUI.BeginGroup(mMenuRectAspect);
		GUI.depth = -1;

		// Startup phase: an animated logo object is active, or a black screen covers the gap
		// between logos.
		if (!BothLogosDrawnAtStart())
		{
			if (!drawNothing)
			{
				DrawLogos();
			}
			else
			{
				DrawBackGroundBlack();
			}

			if(mDrawPressAnyKey)
			{
				GUIStyle style = new GUIStyle();
				style.fontSize = 20;
				style.font = mStandardFont;
				style.normal.textColor = mAnyKeyColor;
				style.alignment = TextAnchor.MiddleCenter;
				// Centered horizontally, 200 scaled pixels above the bottom of the screen.
				GUI.Label(new Rect(screenSize.x/2-100, screenSize.y-200*mImageScaling, 200, 50), "Press Any Key To Start", style);
			}
		}
		else if (menuActive)
		{
			// The pause menu draws its background unless the hint screen is open, which has its
			// own background.
			if (MenuIsGameMenu() && drawBackground && !SubMenuIsHint())
			{
				DrawBackGround();
			}
			else if (SubMenuIsHint())
			{
				DrawWiiUHintBackground();
			}




			DrawMenu();
		}
		else if (restartmenu)
		{
			// Fades GUI alpha in at half menuFadeSpeed per second, e.g. speed 1 reaches full alpha
			// in 2 seconds. Once opaque, menuPointsCount == 2 records that the follow-up was
			// scheduled, so the coroutines start only once.
			DrawBackGround();
			guiColor.a = Mathf.Clamp(guiColor.a + Time.deltaTime * menuFadeSpeed / 2, 0.0f, 1.0f);
			GUI.color = guiColor;
			if (guiColor.a == 1 && menuPointsCount != 2)
			{
				gameStarted = false;
				menuPointsCount = 2;
				drawMenuPoints = false;
				// Logo and menu music after 3.5 seconds, selectable menu points after 12.
				StartCoroutine(myClasses.Wait.CallMethod(3.5f, "ShowLogo", gameObject));
				StartCoroutine(myClasses.Wait.CallMethod(12f, "ActivateMenuPoints", gameObject));
			}
		}

		GUI.EndGroup();
	}

	int numberOfFixedUpdatesPassed;

	/// <summary>
	/// Menu input. Nothing runs until the startup logos finish. While closed, the menu only watches
	/// for an open request; while open, input goes to the top-level list or the open sub-menu, and
	/// in the pause menu the music fades are stepped afterwards.
	/// </summary>
	private void Update()
	{
		if(demoInstallationExpired)
		{
			return;
		}

		if(!BothLogosDrawnAtStart())
		{
			return;
		}

		if (!menuActive)
		{
			// An active loading overlay blocks opening the menu.
			if (PlayerRequestedMenuActivation() && !loadingObject.activeSelf)
			{
				ActivateMenu(true);
				ResetSelection();
			}
			// Once a chapter runs, the title music fades out.
			if (gameStarted)
			{
				StopMenuMusic();
			}
		}
		else
		{
			// Set when a screen changes, so the input that caused the change is not acted on again
			// by the new screen.
			if(mSkipUpdate)
			{
				mSkipUpdate = false;
				return;
			}
			if(MenuIsMainMenu())
			{
				CheckKonamiCode();
			}
			InkTimer();
			// In the pause menu, back on the top-level list closes the menu.
			if (MenuIsGameMenu() && MyInput.MenuBackKeyDown() && SubMenuIsNone())
			{
				ContinueGame();
				return;
			}
			if (drawMenuPoints)
			{
				// Chapter navigation pauses while the contrast sprites are shown.
				if(!contrastSpritesActive && SubMenuIsChapterSelection())
				{
					GoTroughSegmentIndexes();
				}
				if(gameStarted)
				{
					// During a game the activation key closes the menu from the top-level list,
					// also tidying up the hint screen and contrast sprites.
					if (MyInput.MenuActivationKeyDown() && !restartmenu && SubMenuIsNone())
					{
						ActivateMenu(false);
						if (SubMenuIsHint()) {
							HideHint ();
						}
						SubMenuAsNone();
						if (contrastSpritesActive)
						{
							ContrastSpritesActive(false);
						}
					}
				}
				else
				{
					// On the title screen back returns to the top level from most sub-menus; the
					// four excluded ones return to settings in the branch further down.
					if(!SubMenuIsNone() &&
						MyInput.MenuBackKeyDown() &&
						!SubMenuIsBrightness() &&
						!SubMenuIsCredits() &&
						!SubMenuIsControls() &&
						!SubMenuIsResetAllProgress())
					{
						GoBackToMainMenu();
					}
				}
				if(SubMenuIsNone())
				{
					GoThroughIndexes();
				}
				else if (SubMenuIsChapterSelection())
				{
					if (MyInput.MenuBackKeyDown())
					{
						GoBackToMainMenu();
					}
					else if (MyInput.MenuActionKeyDown())
					{
						// The selected segment becomes the start point and the load goes through
						// the empty scene.
						startSegment = segmentNumber;
						PlayMenuSound(2);
						LoadEmptyScene();
						SubMenuAsNone();
					}
				}
				else if (SubMenuIsHint())
				{
					if (MyInput.MenuBackKeyDown())
					{
						GoBackToMainMenu();
						HideHint();
					}
					else if (MyInput.MenuActionKeyDown() && myHintSystem.HeroIsInHintArea())
					{
						myHintSystem.SwitchHintPhases(false);
					}
				}
				else if (SubMenuIsSettings())
				{
					// Settings is a list, so it uses the same up/down navigation as the top level.
					GoThroughIndexes();
					if (MyInput.MenuBackKeyDown())
					{
 						GoBackToMainMenu();
					}
				}
				else if (MyInput.MenuBackKeyDown())
				{
					// On first startup back does nothing on the brightness screen; only confirming
					// leaves it.
					if(mFirstStartup && SubMenuIsBrightness())
					{

					}
					else if(SubMenuIsBrightness() ||
						SubMenuIsCredits() ||
						SubMenuIsControls() ||
						SubMenuIsResetAllProgress())
					{
						// Screens opened from settings save storage and return to the settings
						// list.
						SaveGameWrapper.getInstance().SaveGameStorage();
						GoBackToSettings();
					}
					else
					{
						GoBackToMainMenu();
					}
				}
				else if (MyInput.MenuActionKeyDown())
				{
					// Confirming brightness commits the previewed gamma and saves it; on first
					// startup it continues to the top-level list instead of settings.
					if(SubMenuIsBrightness())
					{
						gamma = tmpGamma;
						SaveGameWrapper.getInstance().SetFloat("gamma", gamma);
						SaveGameWrapper.getInstance().SaveGameStorage();
						if(mFirstStartup)
						{
							mFirstStartup = false;
							GoBackToMainMenu();
						}
						else
						{
							GoBackToSettings();
						}
					}
					else if(SubMenuIsResetAllProgress())
					{
						// Confirming the reset zeroes progress in memory and storage, clears
						// remembered selections and found quotations, and turns the scrambler icon
						// back on; a developer option additionally resets all saved data and
						// achievement progress.
						lastSavedSegmentsAchieved = 0;
						lastSavedChapterNumber = 0;
						segmentsAchieved = 0;
						segmentNumber = 0;
						chapterNumber = 0;
						mLastSelectedMainMenu = 0;
						mLastSelectedSettings = 0;
						QuotationManager.ResetFoundQuotations();
						SaveGameWrapper.getInstance().SetInt("segment", 0);
						SaveGameWrapper.getInstance().SetInt("chapter", 0);
						SaveGameWrapper.getInstance().SetInt("achievedSegments", 0);
						SaveGameWrapper.getInstance().SetInt("worldScramblerIcon", 1);
						WorldScramblerIcon = true;
						SwitchWorldScramblerOnOff();
						if(DeveloperCfg.ShouldResetEverything())
						{
							SaveGameWrapper.getInstance().ResetEverything();
							QuotationManager.ResetFoundQuotations();
							TypomanAchievement.ResetProgress();
						}
						SaveGameWrapper.getInstance().SaveGameStorage();
						GoBackToMainMenu();
					}
				}
			}
		}
		// Music fades run only in the pause menu: source 2 moves toward 0 or toward the mixer's
		// music volume, source 3 likewise toward the volume at specialMusicVolumeIndex.
		if (MenuIsGameMenu())
		{
			if(musicVolumeDown)
			{
				if(audioSources[2].volume != 0 )
				{
					ChangeVolume(-1);
				}
			}
			else if (musicVolumeUp)
			{
				if(audioSources[2].volume != AudioMixer.staticMusicVolume[0])
				{
				ChangeVolume(1);
				}
			}
			if(specialMusicVolumeDown)
			{
				if(audioSources[3].volume != 0 )
				{
					ChangeSpecialMusicVolume(-1, specialMusicVolumeIndex);
				}
			}
			else if (specialMusicVolumeUp)
			{
				if(audioSources[3].volume != AudioMixer.staticMusicVolume[specialMusicVolumeIndex])
				{
				ChangeSpecialMusicVolume(1, specialMusicVolumeIndex);
				}
			}
		}
	}

	public static float GetBrightness()
	{
		return brightness;
	}

	public static float GetGamma()
	{
		return gamma;
	}

	/// <summary>
	/// Prologue segment of the word scrambler tutorial: 4 in the demo, 5 in the full game.
	/// </summary>
	void SetTutorialSegmentNumber()
	{
		wSTutorialSegmentNumber = isDemoMenu ? demoWSTutorialSegmentNumber : mainWSTutorialSegmentNumber;
	}

	/// <summary>
	/// Sorts the sprites of Resources/Sprites/letterset into two dictionaries keyed "a" to "z" and
	/// "georgia_a" to "georgia_z"; sprites matching neither name are skipped. Dictionary.Add throws
	/// if two sprites share a matching name.
	/// </summary>
	void GetLetterSprites()
	{
		letterSprites = new Dictionary<string, Sprite>();
		georgiaLetterSprites = new Dictionary<string, Sprite>();

		Sprite[] tempSpritesArray = Resources.LoadAll<Sprite>("Sprites/letterset");

		for (int i = 0; i < tempSpritesArray.Length; i++)
		{
			for(int j = 0; j < letterStrings.Length; j++)
			{
				string tempString = "letter_" + letterStrings[j];
				string georgiaString = "letterset_Georgia_" + letterStrings[j];

				if(tempSpritesArray[i].name == tempString)
				{
					letterSprites.Add(letterStrings[j], tempSpritesArray[i]);
					break;
				}
				else if(tempSpritesArray[i].name == georgiaString)
				{
					georgiaLetterSprites.Add("georgia_" + letterStrings[j], tempSpritesArray[i]);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Loads Resources/Prefabs/Letters/letter_&lt;x&gt; for each letter; a missing prefab is stored
	/// as null.
	/// </summary>
	void GetLetterPrefabs()
	{
		letterPrefabs = new Dictionary<string, GameObject>();

		for(int i = 0; i < letterStrings.Length; i++)
		{
			letterPrefabs.Add(letterStrings[i], Resources.Load("Prefabs/Letters/letter_" + letterStrings[i]) as GameObject);
		}
	}

	/// <summary>
	/// Pre-logo state: top level, nothing selectable drawn, no ink.
	/// </summary>
	private void SetStartParameters ()
	{
		menuPointsCount = 0;
		SubMenuAsNone ();
		drawMenuPoints = false;
		drawInkSplatters = false;
	}

	/// <summary>
	/// Starts looping menu music on source 0 unless it is already playing; the title menu uses the
	/// menu mixer scaled by its master volume, the pause menu the game mixer.
	/// </summary>
	private void PlayMenuAudio ()
	{
		if (!audioSources [0].isPlaying)
		{
			if(MenuIsMainMenu())
			{
				myClasses.Sound.ReplaceClipAndPlayAudio (audioSources [0], AudioMixerMenu.staticMenuAudio [0], AudioMixerMenu.staticMenuVolume [0], true, 0, true);
				audioSources[0].volume = AudioMixerMenu.staticMenuVolume[0] * AudioMixerMenu.staticMasterVolume;
			}
			else if(MenuIsGameMenu())
			{
				myClasses.Sound.ReplaceClipAndPlayAudio (audioSources [0], AudioMixer.staticMenuAudio [0], AudioMixer.staticMenuVolume [0], true, 0, true);
			}
		}
	}

	/// <summary>
	/// Moves the highlight back to slot 0, restoring the inactive texture on the previously
	/// selected slot.
	/// </summary>
	private void ResetSelection()
	{
		if (selectionIndex != 0)
		{
			usedMenuPoints [selectionIndex] = usedInactiveMenuPoints [selectionIndex];
		}
		selectionIndex = 0;
		usedMenuPoints [0] = usedActiveMenuPoints [0];
	}

	/// <summary>
	/// Updates menuWasActive after the current frame is rendered, so code reading it this frame
	/// still sees the previous state.
	/// </summary>
	private IEnumerator MenuWasActive (bool condition)
	{
		yield return new WaitForEndOfFrame ();
		menuWasActive = condition;
	}

	/// <summary>
	/// Opening or closing always returns to the top-level list with slot 0 as the remembered
	/// selection.
	/// </summary>
	public void ActivateMenu (bool condition)
	{
		mLastSelectedMainMenu = 0;
		mLastSelectedSettings = 0;
		GoBackToMainMenu ();
		menuActive = condition;
		StartCoroutine (MenuWasActive (condition));
	}

	/// <summary>
	/// Chapter name with "- segment -" below it in the lower third; the font is a twentieth of the
	/// screen height, e.g. 54 px at 1080.
	/// </summary>
	private void DrawChapterSelection ()
	{
		if (!MenuIsDemoMenu ())
		{
			Rect frameRect = new Rect (0, screenSize.y / 1.5f, screenSize.x, screenSize.y / 4);
			GUI.BeginGroup (frameRect);
			GUIStyle textStyle = new GUIStyle ();
			textStyle.normal.textColor = new Color (0.42f, 0.42f, 0.42f, 1f);
			textStyle.fontSize = (int)(screenSize.y / 20);
			textStyle.alignment = TextAnchor.MiddleCenter;
			textStyle.fontStyle = FontStyle.Bold;
			GUI.Label (new Rect (0, 0, frameRect.width, frameRect.height), chapterName [chapterNumber], textStyle);
			GUI.Label (new Rect (0, textStyle.fontSize * 1.4f, frameRect.width, frameRect.height), "- " +  segmentNumber + " -", textStyle);
			GUI.EndGroup ();
		}
	}

	/// <summary>
	/// Moves the chapter/segment selection with left and right. A fresh press steps one segment;
	/// holding moves segmentNumberInterpolation continuously at chapterMenuSpeed segments per
	/// second, which accelerates while held and returns to 4 on release. Prologue segment 1 is
	/// skipped both ways, and moving right is allowed only while ActualSegmentIndex is below
	/// segmentsAchieved.
	/// </summary>
	private void GoTroughSegmentIndexes()
	{
		int firstChapterIndex = 0;
		int lastChapterIndex = chapterSegmentMaxIndex.Length - 1;

		float diffTime = Time.unscaledDeltaTime;
		// A zero frame time falls back to 20 ms so holding a direction still advances.
		if (diffTime == 0)
		{
			diffTime = 0.02f;
		}
		float affectedSpeed = chapterMenuSpeed;
		if (MyInput.HorizontalAxePressed("right", 0.7f) || MyInput.DiferentialRightKeyDown())
		{
			if (ActualSegmentIndex() < segmentsAchieved)
			{
				if (MyInput.HorizontalAxeDown("right", 0.7f) || MyInput.DiferentialRightKeyDown())
				{
					// From prologue segment 0 a tap jumps straight to 2.
					segmentNumber += (segmentNumber == 0 && chapterNumber == 0) ? 2 : 1;
					segmentNumberInterpolation = segmentNumber;
				}
				else
				{
					segmentNumberInterpolation += (affectedSpeed * diffTime);
				}
				// Floor while moving right: interpolation 3.7 still selects segment 3 until it
				// reaches 4.0.
				segmentNumber = (int)Math.Floor(segmentNumberInterpolation);
				// Passing a chapter's highest index rolls into segment 0 of the next chapter; in
				// the last chapter the value is clamped and interpolation pinned at the end.
				if (chapterNumber < lastChapterIndex && segmentNumber > chapterSegmentMaxIndex[chapterNumber])
				{
					chapterNumber++;
					segmentNumber = 0;
					segmentNumberInterpolation = segmentNumber;
				}
				else if (chapterNumber == lastChapterIndex)
				{
					segmentNumber = Mathf.Clamp(segmentNumber, 0, chapterSegmentMaxIndex[lastChapterIndex]);
					if (chapterSegmentMaxIndex[lastChapterIndex] == segmentNumber)
					{
						segmentNumberInterpolation = segmentNumber;
					}
				}
				PassSegmentSelectionIndexToSegmentCuts();

				// Acceleration grows with exp(speed-4): at speed 4 it gains 1.1 per second, at 6
				// about 7.5 per second, capped at 15.
				chapterMenuSpeed += diffTime * (0.1f + Mathf.Exp(chapterMenuSpeed-4f));
				if(chapterMenuSpeed > 15f)
				{
					chapterMenuSpeed = 15f;
				}
			}
		}
		else if (MyInput.HorizontalAxePressed("left", 0.7f) || MyInput.DiferentialLeftKeyDown())
		{
			if (MyInput.HorizontalAxeDown("left", 0.7f) || MyInput.DiferentialLeftKeyDown())
			{
				// From prologue segment 2 a tap jumps back to 0.
				segmentNumber -= (segmentNumber == 2 && chapterNumber == 0) ? 2 : 1;
				segmentNumberInterpolation = segmentNumber;
			}
			else
			{
				segmentNumberInterpolation -= (affectedSpeed * diffTime);
			}
			// Ceiling while moving left: from segment 4, interpolation 3.2 still selects 4 until
			// it falls to 3.0.
			segmentNumber = (int)Math.Ceiling(segmentNumberInterpolation);
			// Going below 0 moves to the previous chapter's last segment; in the first chapter the
			// value clamps at 0.
			if (chapterNumber > firstChapterIndex && segmentNumber < 0)
			{
				chapterNumber--;
				segmentNumber = chapterSegmentMaxIndex[chapterNumber];
				segmentNumberInterpolation = segmentNumber;
			}
			else if (chapterNumber == firstChapterIndex)
			{
				segmentNumber = Mathf.Clamp(segmentNumber, 0, chapterSegmentMaxIndex[0]);
				if (segmentNumber == 0)
				{
					segmentNumberInterpolation = segmentNumber;
				}
			}
			PassSegmentSelectionIndexToSegmentCuts();

			chapterMenuSpeed += diffTime* (0.1f + Mathf.Exp(chapterMenuSpeed-4f));
			if(chapterMenuSpeed > 15f)
			{
				chapterMenuSpeed = 15f;
			}
		}
		else
		{
			chapterMenuSpeed = 4.0f;
		}
	}

	/// <summary>
	/// Zeroes the live and the last-saved progress together, so a following SaveProgress writes
	/// only when something changes.
	/// </summary>
	private void SetInitialChapterAndSegment()
	{
		segmentNumber = 0;
		segmentNumberInterpolation = segmentNumber;
		lastSavedSegmentNumber = 0;
		chapterNumber = 0;
		lastSavedChapterNumber = 0;
		segmentsAchieved = 0;
		lastSavedSegmentsAchieved = 0;
	}

	/// <summary>
	/// After three seconds, removes the two cache letters' trigger letters from
	/// WordCraft.segmentLetters, destroys the letters and their position markers, and clears
	/// letterCachePositions.
	/// </summary>
	private IEnumerator DestroyCacheLetters (GameObject[] cacheLetters)
	{
		yield return new WaitForSeconds (3.0f);
		for (int i = 0; i < 2; i++)
		{
			Transform WcLetter = cacheLetters [i].GetComponent<LetterChilds> ().triggerLetter;
			WordCraft.segmentLetters.Remove (WcLetter);
			Destroy (cacheLetters [i]);
			Destroy (letterCachePositions [i].gameObject);
		}
		letterCachePositions = null;
	}

	/// <summary>
	/// Spawns two "b" letters under the menu with "bb" as the only allowed word, then schedules
	/// their removal.
	/// </summary>
	private void CacheWordCraftScript ()
	{
		GameObject[] cacheLetters = new GameObject[2];
		WordCraft.allowedWords = new List<string>();
		WordCraft.allowedWords.Add("bb");
		for (int i = 0; i < 2; i++)
		{
			cacheLetters [i] = Instantiate (letterBCachePrefab, letterCachePositions [i].position, Quaternion.identity);
			cacheLetters [i].transform.parent = myTransform;
		}
		StartCoroutine (DestroyCacheLetters (cacheLetters));
	}

	/// <summary>
	/// Three shapes relative to inkLineHeight: square, 2:1 or 4:1 width to height. Indices outside
	/// 0 to 12 leave the size unchanged.
	/// </summary>
	private void GetInkLineSizes (int inkLineIndex, int inkLineHeight)
	{
		switch (inkLineIndex)
		{
		case 1:
		case 2:
		case 5:
		case 8:
		case 11:
			inkLinesSizes [inkLineIndex] = new Vector2 (inkLineHeight, inkLineHeight);
			break;
		case 4:
		case 7:
		case 9:
		case 10:
		case 12:
			inkLinesSizes [inkLineIndex] = new Vector2 (inkLineHeight*2, inkLineHeight);
			break;
		case 0:
		case 3:
		case 6:
			inkLinesSizes [inkLineIndex] = new Vector2 (inkLineHeight*4, inkLineHeight);
			break;
		
		}
	}

	/// <summary>
	/// Positions are fixed fractions of the normal logo rectangle, so normalLogo must be computed
	/// first and the ink follows it when the logo moves.
	/// </summary>
	private void GetInkLinePositions ()
	{
		inkLinePositions [0] = new Vector2 (normalLogo.x + normalLogo.width / 3.95f, normalLogo.y + normalLogo.height / 5.35f);
		inkLinePositions [1] = new Vector2 (normalLogo.x + normalLogo.width / 3.8f, normalLogo.y + normalLogo.height / 2.25f);
		inkLinePositions [2] = new Vector2 (normalLogo.x + normalLogo.width / 4.55f, normalLogo.y + normalLogo.height / 1.635f);
		inkLinePositions [3] = new Vector2 (normalLogo.x + normalLogo.width / 3.185f, normalLogo.y + normalLogo.height / 1.336f);
		inkLinePositions [4] = new Vector2 (normalLogo.x + normalLogo.width / 2.55f, normalLogo.y + normalLogo.height / 1.635f);
		inkLinePositions [5] = new Vector2 (normalLogo.x + normalLogo.width / 1.07f, normalLogo.y + normalLogo.height / 3.48f);
		inkLinePositions [6] = new Vector2 (normalLogo.x + normalLogo.width / 1.94f, normalLogo.y + normalLogo.height / 1.505f);
		inkLinePositions [7] = new Vector2 (normalLogo.x + normalLogo.width / 1.62f, normalLogo.y + normalLogo.height / 3.15f);
		inkLinePositions [8] = new Vector2 (normalLogo.x + normalLogo.width / 1.276f, normalLogo.y + normalLogo.height / 2.46f);
		inkLinePositions [9] = new Vector2 (normalLogo.x + normalLogo.width / 1.25f, normalLogo.y + normalLogo.height / 1.77f);
		inkLinePositions [10] = new Vector2 (normalLogo.x + normalLogo.width / 1.19f, normalLogo.y + normalLogo.height / 3.4f);
		inkLinePositions [11] = new Vector2 (normalLogo.x + normalLogo.width / 1.095f, normalLogo.y + normalLogo.height / 1.88f);
		inkLinePositions [12] = new Vector2 (normalLogo.x + normalLogo.width / 2.36f, normalLogo.y + normalLogo.height / 2.86f);
	}

	private void ResetInkAnimations ()
	{
		for (int i = 0; i < inkLineAnimationIndexes.Length; i++)
		{
			inkLineAnimationIndexes [i] = 0;
			inkLineAnimationTime [i] = 0;
		}
		ResetInkTimer ();
	}

	/// <summary>
	/// With getSprites true, allocates every per-line array and loads each frame from
	/// Resources/inklines/inkline_&lt;n&gt;/inkline_&lt;n&gt;_&lt;frame&gt;, n counted from 1; with
	/// false it only recomputes sizes, which needs an earlier true call.
	/// </summary>
	private void GetInkLineSprites (bool getSprites)
	{
		if (getSprites)
		{
			inkLineSpritesCount = new int[13]{ 116, 49, 61, 161, 101, 162, 96, 161, 99, 119, 150, 80, 138 };
			inkLineSprites = new List<Texture2D[]> ();
			inkLinesSizes = new Vector2[inkLineSpritesCount.Length];
			inkLinePositions = new Vector2[inkLineSpritesCount.Length];
			inkLineAnimationIndexes = new int[inkLineSpritesCount.Length];
			inkLineAnimationTime = new float[inkLineSpritesCount.Length];
		}

		// A fifteenth of the logo height, e.g. 30 px for a 450 px logo.
		int inkLineHeight = (int)(normalLogoSize.y / 15);

		for (int i = 0; i < inkLineSpritesCount.Length; i++)
		{
			if (getSprites)
			{
				inkLineSprites.Add (new Texture2D[inkLineSpritesCount [i]]);
				for (int j = 0; j < inkLineSpritesCount [i]; j++)
				{
					inkLineSprites [i] [j] = Resources.Load<Texture2D> ("inklines/inkline_" + (i + 1) + "/" + "inkline_" + (i + 1) + "_" + j);
				}
			}
			GetInkLineSizes (i, inkLineHeight);
		}
	}

	/// <summary>
	/// Derives logo rectangles from menuSize and mImageScaling, so DefineAllSizes sets those first.
	/// The two startup logos get a height of menuSize/3, a width keeping each texture's aspect, and
	/// are centered on the screen.
	/// </summary>
	private void DefineLogoSizes ()
	{
		int vertSize = menuSize / 4;

		normalLogoSize = new Vector2 (logos[0].width * mImageScaling * 0.5f, logos [0].height * mImageScaling * 0.5f);
		normalLogo = new Rect ((menuSize - normalLogoSize.x)/2, menuSize / 5, (int)normalLogoSize.x, (int)normalLogoSize.y);

		demoSize = new Rect(0, 0, logos[3].width * mImageScaling, logos[3].height * mImageScaling);

		int smallLogoVertSize = menuSize / 8;
		smallLogoSize = new Vector2 (smallLogoVertSize*2, smallLogoVertSize);
		smallLogo = new Rect ((menuSize - smallLogoSize.x) / 2, menuSize / 5, (int)smallLogoSize.x, (int)smallLogoSize.y);
		allOtherLogosSize = new Vector2 (smallLogoVertSize * 4, smallLogoVertSize);
		bravolixLogoSize = menuSize / 12;
		bravolixLogoHalfSize = bravolixLogoSize / 2;
		int[] sizes = new int[2];
		sizes[0] = menuSize / 3;
		sizes[1] = menuSize / 3;

		Vector2[] logoSizes = new Vector2[2];
		// Integer width = texture width × target height / texture height, e.g. a 1024×512 texture
		// at height 432 gets 864.
		int[] xSizes = new int[]{logos[1].width * sizes[0] / logos[1].height, logos[2].width * sizes[1] / logos[2].height};
		logoSizes[0] = new Vector2(xSizes[0], sizes[0]);
		logoSizes[1] = new Vector2(xSizes[1], sizes[1]);
		for(int i = 0; i < logoSizes.Length; i++)
		{
			startLogoRectangles [i] = new Rect (screenSize.x / 2 - logoSizes[i].x / 2, screenSize.y / 2 - logoSizes[i].y / 2, logoSizes[i].x, logoSizes[i].y);
		}
	}

	/// <summary>
	/// Credits text sizes follow screen height: at 1080 px big text is 27, normal 21, big spacing
	/// 13, normal spacing 14 and line-break spacing 42.
	/// </summary>
	private void DefineCreditsSizes ()
	{
		// Credits start just below the screen and scroll up in AnimateCredits.
		creditsStartPosition = (int)screenSize.y;
		creditsRectangle = new Rect (0, creditsStartPosition, menuRectangle.width, screenSize.y * 4.2f);
		
		creditsBigTextSize = (int)(screenSize.y / 40);
		creditsNormalTextSize = (int)(creditsBigTextSize * 0.8f);
		creditsBigSpacing = creditsBigTextSize / 2;
		creditsNormalSpacing = (int)(creditsNormalTextSize / 1.5f);
		creditsBrakeLineSpacing = creditsNormalTextSize * 2;

		horizontalMenuCenter = (int)(menuRectangle.width/2);

		creditsEndLogoVerticalPosition = (int)(screenSize.y / 1.4f);
		allOtherLogosVerticalPosition = (int)(screenSize.y / 2.7f);
		tradeMarksVerticalPosition = (int)(creditsBrakeLineSpacing * 3.2f);
	}

	private Vector2 mStatsScrollPosition;
	private float mStatScrollHeight = 1000f;

	float mImageScaling = 1f;

	/// <summary>
	/// Computes every screen-dependent rectangle, slider and texture scale from screenSize; called
	/// from Start and OnChangeResolution. The sliders are recreated each time, so their values are
	/// re-seeded from brightness and gamma.
	/// </summary>
	private void DefineAllSizes ()
	{
		// Scale making the brightness reference image 1/3.6 of the screen height, e.g. 1080 px and
		// a 300 px image give 1.0; most textures are drawn at native size times this factor.
		float imageScaling = screenSize.y / mBrightnessCompare[0].height / 3.6f;

		mImageScaling = imageScaling;

		screenRatio = screenSize.x/screenSize.y;

		menuSize = (int)(screenSize.y * 1.2f);

		// Square centered horizontally whose top is screen height minus menuSize, e.g. 1920×1080
		// gives (312, -216, 1296, 1296).
		menuRectangle = new Rect ((screenSize.x - menuSize) / 2, (screenSize.y - menuSize) / (1), menuSize, menuSize);

		mTextHeight = menuSize / 30f;

		// Needs mTextHeight from the line above.
		AsignMenuPointVerticalPositions ();


		backSizes = new Vector2[2];

		// Provisional: both back sizes are overwritten from the button textures further down.
		backSizes [0].y = mTextHeight * 1.5f;
		backSizes [0].x = backSizes [0].y * 6.15f;

		backSizes[1].y = backButtons[0].height * imageScaling;
		backSizes[1].x = backSizes[1].y * 6.15f;

		controlsSize = new Vector2[3];
		controlsSize[0].x = menuRectangle.width /1.5f;
		controlsSize[0].y = controlsSize[0].x / 2.06f;
		controlsSize[1].x = menuRectangle.width /4;
		controlsSize[1].y = controlsSize[1].x * 1.34f;
		controlsSize[2].x = menuRectangle.width*0.84f;
		controlsSize[2].y = controlsSize[2].x / 3.86f;
		controlsPosition = new Vector2[3];
		controlsPosition[0] = new Vector2((int)(controlsSize[0].x/4f), normalLogo.y);
		controlsPosition[1] = new Vector2((int)(controlsPosition[0].x+controlsSize[0].x-controlsSize[1].x), normalLogo.y + controlsPosition[0].y*1.5f);
		controlsPosition[2] = new Vector2((int)(screenSize.x/2 - controlsSize[2].x/1.28f), (int)(controlsSize[2].y*2.7f));


		acceptSize.y = backSizes [1].y;
		acceptSize.x = acceptSize.y * 6.127f;

		sliderSpritesSizes = new Vector3[sliderSprites.Length];
		int myX = (int)(screenSize.x / 2.5f);
		sliderSpritesSizes[0] = new Vector2(myX, myX/26.9f);
		int myY = (int)(screenSize.x / 50);
		sliderSpritesSizes[1] = new Vector2(myY, myY/0.678f);
		sliderSpritesSizes[2] = sliderSpritesSizes[0];

		// Slider thickness: sprite height × sprite width / screen width, clamped to 4..16 pixels,
		// then expressed as a factor of the sprite height.
		float hSliderHeight = Mathf.Clamp(sliderSprites[0].height * sliderSprites[0].width/screenSize.x, 4f, 16f) / sliderSprites[0].height;
		mBrightnessSlider = new SliderGUI(
			sliderSprites[0],
			sliderSprites[1],
			sliderSprites[2],
			hSliderHeight,
			false);
		mBrightnessSlider.SetPosition(screenSize.x/2-mBrightnessSlider.GetWidth()/2, screenSize.y*2.2f/3f);
		mBrightnessSlider.SetActive(true);
		// Brightness -0.5..0.5 maps to slider 0..1.
		mBrightnessSlider.SetValue(brightness+0.5f);

		mGammaSlider = new SliderGUI(
			sliderSprites[0],
			sliderSprites[1],
			sliderSprites[2],
			hSliderHeight,
			false);
		mGammaSlider.SetPosition(screenSize.x/2-mBrightnessSlider.GetWidth()/2, screenSize.y*2.2f/3f+mBrightnessSlider.GetHeight()*2);
		tmpGamma = gamma;
		// Inverse of the mapping in DrawBrightnessSliders: gamma 1.25 gives (1.25-0.9)/0.7 = 0.5.
		float value = (gamma - (mBrightnessMiddle - mBrightnessRange) ) / ((mBrightnessMiddle + mBrightnessRange) - (mBrightnessMiddle - mBrightnessRange));
		mGammaSlider.SetValue(value);

		mWordsSlider = new SliderGUI(
			sliderSpritesVertical[0],
			sliderSpritesVertical[1],
			sliderSpritesVertical[2],
			hSliderHeight,
			true);
		mWordsSlider.SetValue(0);
		mWordsSlider.SetActive(true);

		mBrightnessCompareRect = new Rect(screenSize.x / 2 - mBrightnessCompare[0].width * imageScaling / 2, mGammaSlider.GetPositionY() -  mBrightnessCompare[0].height * imageScaling - mGammaSlider.GetHeight(), mBrightnessCompare[0].width * imageScaling, mBrightnessCompare[0].height * imageScaling);


		// The scrapbook spread is 4/5 of the screen wide and 0.55 high, centered; an 80 px gutter
		// separates two equal pages.
		mScrabBookRect = new Rect(0, 0, screenSize.x * 4/5, screenSize.y * 1.1f/2.0f);
		mScrabBookRect.x = screenSize.x/2f - mScrabBookRect.width/ 2f;
		mScrabBookRect.y = screenSize.y/2f - mScrabBookRect.height/2f;

		mScrabBookRectMiddle = new Rect( screenSize.x/2-40, mScrabBookRect.y, 80, mScrabBookRect.height);
		mScrabBookFristPageRect = new Rect(mScrabBookRect.x, mScrabBookRect.y, (mScrabBookRect.width - mScrabBookRectMiddle.width)/2, mScrabBookRect.height);
		mScrabBookSecondPageRect = new Rect(mScrabBookRect.x + mScrabBookRect.width - mScrabBookFristPageRect.width, mScrabBookRect.y, mScrabBookFristPageRect.width, mScrabBookRect.height);

		mScrabBookBorderRect = mScrabBookRectMiddle;
		mScrabBookBorderRect.width = mScrapbookPageborder.width;
		mScrabBookBorderRect.x = screenSize.x/2 - mScrapbookPageborder.width/2f;

		mHeadlineScrapbookRect = new Rect(0,0, mHeadlineScrapbook.width * imageScaling, mHeadlineScrapbook.height * imageScaling);
		mHeadlineScrapbookRect.x = screenSize.x/2f - mHeadlineScrapbookRect.width/ 2f;
		mHeadlineScrapbookRect.y = mScrabBookRect.y - mHeadlineScrapbook.height* 2.5f;

		mHeadlineStatsRect = new Rect(0,0, mHeadlineStats.width * imageScaling, mHeadlineStats.height * imageScaling);
		mHeadlineStatsRect.x = screenSize.x/2f - mHeadlineStatsRect.width/ 2f;
		mHeadlineStatsRect.y = mScrabBookRect.y - mHeadlineStats.height* 2.5f;

		mHeadlineControlesRect = new Rect(0,0, mHeadlineControles.width * imageScaling	, mHeadlineControles.height * imageScaling);
		mHeadlineControlesRect.x = screenSize.x/2f - mHeadlineControlesRect.width/ 2f;
		mHeadlineControlesRect.y = mBrightnessCompareRect.y - mBrightnessCompareRect.height * 2f / 3f;

		mHeadlineBrightnessRect = new Rect(0,0, mHeadlineBrightness.width * imageScaling, mHeadlineBrightness.height * imageScaling);
		mHeadlineBrightnessRect.x = screenSize.x/2f - mHeadlineBrightnessRect.width/ 2f;
		mHeadlineBrightnessRect.y = mBrightnessCompareRect.y - mBrightnessCompareRect.height * 2f / 3f;

		mTextBrightnessRect = new Rect(0,0, mTextBrightness.width * imageScaling, mTextBrightness.height * imageScaling);
		mTextBrightnessRect.x = screenSize.x/2f - mTextBrightnessRect.width/ 2f;
		mTextBrightnessRect.y = mHeadlineBrightnessRect.y + mTextBrightnessRect.height* 2f;

		mResetAllProgressQuestionRect = new Rect(0,0, mResetAllProgressQuestion.width * imageScaling, mResetAllProgressQuestion.height * imageScaling);
		mResetAllProgressQuestionRect.x = screenSize.x/2f - mResetAllProgressQuestionRect.width/ 2f;
		mResetAllProgressQuestionRect.y = screenSize.y/2f - mResetAllProgressQuestionRect.height;

		backSizes[0].x = backButtons[0].width * imageScaling;
		backSizes[0].y = backButtons[0].height * imageScaling;
		backSizes[1].x = backButtons[1].width * imageScaling;
		backSizes[1].y = backButtons[1].height * imageScaling;
		acceptSize.x *= imageScaling;
		acceptSize.y *= imageScaling;

		// The credits image height is 85% of the shorter screen side, with width at a 1370:957
		// ratio.
		float mCreditsRectSize = screenSize.y * 0.85f;
		if(screenSize.y > screenSize.x)
		{
			mCreditsRectSize = screenSize.x * 0.85f;
		}
		mCreditsRect = new Rect(0, 0,
			1370 * mCreditsRectSize/957,
			mCreditsRectSize);
		mCreditsRect.x = screenSize.x/2 - mCreditsRect.width / 2f;
		mCreditsRect.y = screenSize.y/2 - mCreditsRect.height / 2f;


		DefineCreditsSizes ();

		DefineLogoSizes ();


		// The two controls images are a third of the screen high and sit on either side of the
		// center, 50 px from it.
		float contollesRectSizes = screenSize.y * 1f/3f;

		controlsRect = new Rect[2];

		controlsRect[0] = new Rect(0, 0,
			contollesRectSizes/controls[0].height * controls[0].width,
			contollesRectSizes);
		controlsRect[0].x = screenSize.x/2 - controlsRect[0].width - 50;
		controlsRect[0].y = screenSize.y/2 - controlsRect[0].height*0.25f;
		controlsRect[1] = new Rect(0, 0,
			contollesRectSizes/controls[0].height * controls[1].width,
			contollesRectSizes);
		controlsRect[1].x = screenSize.x/2+50;
		controlsRect[1].y = screenSize.y/2 - controlsRect[0].height*0.25f;
	}

	/// <summary>
	/// Advances ink line inkIndex at 10 frames per second of Time.deltaTime; once the stored index
	/// reaches the last frame it holds it.
	/// </summary>
	private int AnimationIndex (int inkIndex, int spritesCount)
	{
		if (inkLineAnimationIndexes [inkIndex] < spritesCount - 1)
		{
			inkLineAnimationTime [inkIndex] += Time.deltaTime;

			float factor = inkLineAnimationTime [inkIndex] * 10;

			inkLineAnimationIndexes [inkIndex] = (int)factor;
		}
		return inkLineAnimationIndexes [inkIndex];
	}

	private void ResetInkTimer ()
	{
		startInkTimer = true;
		inkTimer = 0;
	}

	private void InkTimer ()
	{
		if (startInkTimer)
		{
			// The clamp leaves it exactly 1 at the end, which DrawInkSplatters tests with ==.
			inkTimer = Mathf.Clamp ((inkTimer += Time.deltaTime), 0, 1);
		}
	}

	/// <summary>
	/// After the one-second delay, stops the timer and draws the current frame of every ink line.
	/// </summary>
	private void DrawInkSplatters ()
	{
		if (inkTimer == 1)
		{
			startInkTimer = false;
			for (int i = 0; i < inkLineSpritesCount.Length; i++)
			{
				Texture2D tempTexture = inkLineSprites [i] [AnimationIndex (i, inkLineSpritesCount [i])];
				GUI.DrawTexture (new Rect (inkLinePositions [i].x, inkLinePositions [i].y, inkLinesSizes [i].x, inkLinesSizes [i].y), tempTexture);
			}
		}
	}

	/// <summary>
	/// Draws one credits line and returns the y for the next, half a font size lower, e.g. y 100
	/// with size 20 returns 110.
	/// </summary>
	private int DrawNextLine (string text, int fontSize, FontStyle style, int yPosition)
	{
		myStyle.fontSize = fontSize;
		myStyle.fontStyle = style;
		GUI.Label(new Rect(0, yPosition, creditsRectangle.width, fontSize), text, myStyle);
		return yPosition + fontSize / 2;
	}

	/// <summary>
	/// Draws logos[1] as a square centered on horizontalMenuCenter and returns the y just below it.
	/// </summary>
	private int DrawBravolixLogo (int verticalPosition)
	{
		GUI.DrawTexture (new Rect (horizontalMenuCenter - bravolixLogoHalfSize,
			                       verticalPosition,
			                       bravolixLogoSize,
			                       bravolixLogoSize), logos [1]);
		return verticalPosition + bravolixLogoSize;
	}

	/// <summary>
	/// Only resets once the credits have started animating.
	/// </summary>
	private void ResetCreditsPosition ()
	{
		if (creditsAnimationTimer != 0)
		{
			creditsRectangle.y = creditsStartPosition;
			creditsAnimationTimer = 0;
		}
	}

	/// <summary>
	/// Returns the accumulated time clamped to the limit; the stored field keeps growing past it.
	/// </summary>
	private float CreditsAnimationtimer (float time)
	{
		return Mathf.Clamp ((creditsAnimationTimer += Time.deltaTime), 0, time);
	}

	/// <summary>
	/// Scrolls the credits up 25 pixels per second until their bottom edge reaches the screen
	/// bottom adjusted by menuRectangle.y, then snaps exactly to that position.
	/// </summary>
	private void AnimateCredits ()
	{
		if (Mathf.Abs (creditsRectangle.y) < creditsRectangle.height - screenSize.y + menuRectangle.y)
		{
			creditsRectangle.y -= Time.deltaTime * 25;
		}
		else if (creditsRectangle.y != -creditsRectangle.height + screenSize.y - menuRectangle.y)
		{
			creditsRectangle.y = -creditsRectangle.height + screenSize.y - menuRectangle.y;
		}
	}

	/// <summary>
	/// Instantiates the translations prefab and reads 26 role titles by child name; the array is
	/// sized by child count, so the prefab needs at least 26 children named as below.
	/// </summary>
	private string[] GetCreditsTranslations()
	{
		GameObject tempGameObject = Instantiate(creditsTranslationsPrefab);
		string[] strings = new string[tempGameObject.transform.childCount];
		strings[0] = GetCreditTranslation(tempGameObject, "0 a game by");
		strings[1] = GetCreditTranslation(tempGameObject, "1 executive producer");
		strings[2] = GetCreditTranslation(tempGameObject, "2 written and directed by");
		strings[3] = GetCreditTranslation(tempGameObject, "3 art director");
		strings[4] = GetCreditTranslation(tempGameObject, "4 technical director");
		strings[5] = GetCreditTranslation(tempGameObject, "5 project management");
		strings[6] = GetCreditTranslation(tempGameObject, "6 game design");
		strings[7] = GetCreditTranslation(tempGameObject, "7 programming");
		strings[8] = GetCreditTranslation(tempGameObject, "8 environment artists");
		strings[9] = GetCreditTranslation(tempGameObject, "9 character design");
		strings[10] = GetCreditTranslation(tempGameObject, "10 technical artist");
		strings[11] = GetCreditTranslation(tempGameObject, "11 level design");
		strings[12] = GetCreditTranslation(tempGameObject, "12 animation");
		strings[13] = GetCreditTranslation(tempGameObject, "13 visual effects");
		strings[14] = GetCreditTranslation(tempGameObject, "14 assistant artist");
		strings[15] = GetCreditTranslation(tempGameObject, "15 music & sound design");
		strings[16] = GetCreditTranslation(tempGameObject, "16 music");
		strings[17] = GetCreditTranslation(tempGameObject, "17 sound");
		strings[18] = GetCreditTranslation(tempGameObject, "18 published by");
		strings[19] = GetCreditTranslation(tempGameObject, "19 managing director");
		strings[20] = GetCreditTranslation(tempGameObject, "20 executive producer");
		strings[21] = GetCreditTranslation(tempGameObject, "21 pr & marketing");
		strings[22] = GetCreditTranslation(tempGameObject, "22 sales and distribution");
		strings[23] = GetCreditTranslation(tempGameObject, "23 development");
		strings[24] = GetCreditTranslation(tempGameObject, "24 office administration");
		strings[25] = GetCreditTranslation(tempGameObject, "25 special thanks to");
		return strings;
	}

	/// <summary>
	/// FindChild looks up a direct child by exact name; the result is that child's current
	/// translation.
	/// </summary>
	private string GetCreditTranslation(GameObject creditsTranslationObject, string name)
	{
		GameObject creditsTranslationGameObject = creditsTranslationObject.transform.FindChild(name).gameObject;
		TranslatableString creditsTranslationTranslatableString = creditsTranslationGameObject.GetComponent<TranslatableString>();
		return creditsTranslationTranslatableString.Translation;
	}

	private void DrawCredits ()
	{
		GUI.DrawTexture(mCreditsRect, mCreditsTex);
	}

	int GetCharacterWidth(char _c, int _fontSize, Font _font, FontStyle _style)
	{
		return 0;
	}

	/// <summary>
	/// Measures text with the skin's label style after setting font, size and style, which stay
	/// changed for later labels; the width is truncated to whole pixels.
	/// </summary>
	float GetWidthOfWord(string _c, int _fontSize, Font _font, FontStyle _style)
	{
		float returnWidth = 0;

		GUI.skin.label.fontSize = _fontSize;
		GUI.skin.label.font = _font;
		GUI.skin.label.fontStyle = _style;
		returnWidth = (int)GUI.skin.label.CalcSize(new GUIContent(_c)).x;

		return returnWidth;
	}

	/// <summary>
	/// Fits every quotation onto two pages of the given size. Starting at font size 25, it lays out
	/// words greedily line by line, reserving two line heights at the start of each quote for its
	/// symbol; if more than two pages are needed it retries one size smaller. Returns the size and
	/// leaves mQuotationPages holding the quote indices of each page.
	/// </summary>
	int CalculateQuotationPages(Font _font, FontStyle _style, float _pageWidth, float _pageHeight)
	{

		int numberOfPages = 2;

		myStyle.font = _font;
		myStyle.fontStyle = _style;
		myStyle.fontSize = 25;
		bool search = false;
		int numberOfQuotations = QuotationManager.GetQuotationsCount();
		mScrapBookFontSize = myStyle.fontSize;
		while(!search)
		{
			mQuotationPages = null;
			mQuotationPages = new List<List<int>>();
			myStyle.fontSize = mScrapBookFontSize;
			Vector2 tempSize = myStyle.CalcSize(new GUIContent("ABCDEFGHIJKLMNOPQRSTUVWXYZ"));
			// Lines are 1.5 times the height of a capital-letter sample; e.g. 20 px text gives 30
			// px lines, so a 300 px page holds 10 lines.
			float lineHeight = tempSize.y*1.5f;

			int intPagLineHeight = (int)(_pageHeight/lineHeight);
			int pageLinepos = 1;
			int currentPage = 0;
			float currentWidth = 0;
			float spaceSize = GetWidthOfWord(" ",mScrapBookFontSize ,myStyle.font,myStyle.fontStyle);
			for(int q = 0; q < numberOfQuotations; q++)
			{
				string myQuote = QuotationManager.GetQuotation(q);

				myQuote = myQuote.Replace('\n', ' ');
				string[] words = myQuote.Split(' ');

				currentWidth += lineHeight*2;
				for(int w = 0; w < words.Length;w++)
				{
					float wordWidth = GetWidthOfWord(words[w],mScrapBookFontSize,myStyle.font,myStyle.fontStyle) + spaceSize;

					// A word that does not fit starts a new line; if it is the quote's first word
					// it is measured again on the fresh line.
					if(currentWidth + wordWidth > _pageWidth)
					{
						pageLinepos++;
						currentWidth = 0;
						if(w == 0)
						{
							w--;
							continue;
						}
					}

					currentWidth +=wordWidth;


				}
				// The quote ran past the last line: move to the next page and lay the same quote
				// out again through q--. Reaching the page limit abandons this size.
				if(pageLinepos > intPagLineHeight)
				{
					pageLinepos = 0;
					currentPage++;
					currentWidth = 0;
					q--;
					if(currentPage >= numberOfPages)
					{
						break;
					}
				}
				else
				{
					if(mQuotationPages.Count <= currentPage)
					{
						mQuotationPages.Add(new List<int>());
					}
					mQuotationPages[currentPage].Add(q);
				}
			}
			// Too many pages: shrink the font by one and repeat the whole layout.
			if(currentPage >= numberOfPages)
			{
				mScrapBookFontSize = mScrapBookFontSize-1;
			}
			else
			{
				search = true;
			}
		}
		myStyle.fontSize = mScrapBookFontSize;

		return mScrapBookFontSize;
	}

	/// <summary>
	/// Draws the headline, gutter and the quotes that CalculateQuotationPages assigned to each
	/// page, which DrawMenu ensures has run. Found quotes show their words, unfound ones a run of
	/// dots of about the same width, and every quote gets a found or unfound symbol at its start.
	/// </summary>
	void DrawScrapbook()
	{
		GUI.DrawTexture(mHeadlineScrapbookRect, mHeadlineScrapbook);
		GUI.DrawTexture(mScrabBookBorderRect, mScrapbookPageborder);
		int numberOfQuotations = QuotationManager.GetQuotationsCount();
		float spaceSize = GetWidthOfWord(" ",mScrapBookFontSize ,mStandardFont,FontStyle.Normal);

		myStyle.font = mStandardFont;
		myStyle.fontSize = mScrapBookFontSize;
		myStyle.fontStyle = FontStyle.Normal;
		myStyle.alignment = TextAnchor.UpperLeft;

		Vector2 tempSize = myStyle.CalcSize(new GUIContent("ABCDEFGHIJKLMNOPQRSTUVWXYZ"));
		float lineHeight = tempSize.y*1.5f;

		myStyle.normal.textColor = mDarkGreyColor;

		for(int p = 0; p < mQuotationPages.Count; p++)
		{
			float currentWidth = 0;
			int pageLinepos = 0;
			float xPos = 0;

			Rect pageRect = mScrabBookFristPageRect;
			// Index 0 is the left page, index 1 the right one.
			if(p == 1)
			{
				pageRect = mScrabBookSecondPageRect;
			}

			for(int q = 0; q < mQuotationPages[p].Count; q++)
			{
				string myQuote = QuotationManager.GetQuotation(mQuotationPages[p][q]);

				Rect quoteRect;
				// At the start of a line the symbol hangs half a line height into the left margin.
				if(xPos == 0)
				{
					quoteRect = new Rect((pageRect.x + xPos) - lineHeight/2, pageRect.y + lineHeight * pageLinepos - lineHeight*1.5f/2 + tempSize.y/2, lineHeight*1.5f, lineHeight*1.5f);
				}
				else
				{
					quoteRect = new Rect((pageRect.x + xPos), pageRect.y + lineHeight * pageLinepos - lineHeight*1.5f/2 + tempSize.y/2, lineHeight*1.5f, lineHeight*1.5f);
				}


				// Not even the symbol fits on this line: retry the same quote on the next line.
				if(currentWidth + lineHeight * 2 > pageRect.width)
				{
					pageLinepos++;
					q--;
					currentWidth = 0;
					xPos = 0;
				}
				else
				{
					if(xPos == 0)
					{
						currentWidth += lineHeight / 2;
						xPos+= lineHeight / 2;
					}
					else
					{
						currentWidth += lineHeight;
						xPos+= lineHeight;
					}

					bool quoteFound = false;
					if(QuotationManager.IsQuoteFound(mQuotationPages[p][q]))
					{
						quoteFound = true;
					}
					myQuote = myQuote.Replace('\n', ' ');
					string[] words = myQuote.Split(' ');
					string labelText = string.Empty;
					bool overflow = false;
					for(int w = 0; w < words.Length;w++)
					{
						float wordWidth = GetWidthOfWord(words[w],myStyle.fontSize ,myStyle.font,myStyle.fontStyle) + spaceSize;
						// The word overflows the line. If it is the first word, the whole quote
						// moves to the next line undrawn; otherwise the text so far is drawn and
						// the word is retried on a new line.
						if(currentWidth + wordWidth > pageRect.width)
						{
							if(w == 0)
							{
								q--;
								pageLinepos++;
								currentWidth = 0;
								xPos = 0;
								overflow = true;
								break;
							}
							else
							{
								// Unfound quotes show dots instead of words: about one ". " per
								// two characters first, then more until the dots are at least as
								// wide as the hidden text minus one dot.
								if(!quoteFound)
								{
									float curWidth = GetWidthOfWord(labelText,myStyle.fontSize ,myStyle.font,myStyle.fontStyle);
									float dotSize = GetWidthOfWord(". ",myStyle.fontSize ,myStyle.font,myStyle.fontStyle);
									string dots = " ";
									if(xPos == 0)
									{
										dots = string.Empty;
									}

									for(int wr = 0; wr < labelText.Length/2; wr++)
									{
										dots+=". ";
									}

									float dWidth = GetWidthOfWord(dots,myStyle.fontSize ,myStyle.font,myStyle.fontStyle);
									while(curWidth > dWidth+dotSize)
									{
										dots+=". ";
										dWidth += dotSize;
									}
									labelText = dots;
									currentWidth = xPos + dWidth;
								}
								GUI.Label(new Rect(pageRect.x + xPos,pageRect.y + lineHeight * pageLinepos, pageRect.width + 100, tempSize.y*1.2f), labelText, myStyle);
								labelText = string.Empty;
								pageLinepos++;
								w--;
								currentWidth = 0;
								xPos = 0;
							}
						}
						else
						{
							if(currentWidth == 0)
							{
								labelText += words[w];
							}
							else
							{
								labelText = labelText + " " + words[w];
							}
							currentWidth+= wordWidth;
							if(!quoteFound)
							{
								float curWidth = GetWidthOfWord(labelText,myStyle.fontSize ,myStyle.font,myStyle.fontStyle);
								float dotSize = GetWidthOfWord(". ",myStyle.fontSize ,myStyle.font,myStyle.fontStyle);
								string dots = " ";
								if(xPos == 0)
								{
									dots = string.Empty;
								}

								// Same dot replacement for text that still fits, e.g. "hello"
								// starts with two ". " pairs before widening.
								for(int wr = 0; wr < labelText.Length/2; wr++)
								{
									dots+=". ";
								}

								float dWidth = GetWidthOfWord(dots,myStyle.fontSize ,myStyle.font,myStyle.fontStyle);
								while(curWidth > dWidth+dotSize)
								{
									dots+=". ";
									dWidth += dotSize;
								}
								labelText = dots;
								currentWidth = xPos + dWidth;
							}

							// Last word of the quote: draw the line and let the next quote
							// continue on the same line after it.
							if((w+1) >= words.Length)
							{
								GUI.Label(new Rect(pageRect.x + xPos,pageRect.y + lineHeight * pageLinepos, pageRect.width + 100, tempSize.y*1.2f), labelText, myStyle);
								labelText = string.Empty;
								xPos = currentWidth;

							}
						}

					}
					// The symbol is drawn only when the quote was not pushed to the next line; the
					// retry draws it there.
					if(!overflow)
					{
						if(quoteFound)
						{
							GUI.DrawTexture(quoteRect,mQuoteSymboleTex[0]);
						}
						else
						{
							GUI.DrawTexture(quoteRect,mQuoteSymboleTex[1]);
						}
					}
				}

			}
		}
	}

	/// <summary>
	/// Shows the selected chapter's headline image, below it the found and total quotation counts,
	/// and a quote symbol left of the count; nothing in the demo.
	/// </summary>
	void DrawChapterHeader()
	{
		if (!MenuIsDemoMenu ())
		{
			Rect titleRect = new Rect(0,0, mHeadlineChapters[chapterNumber].width * mImageScaling, mHeadlineChapters[chapterNumber].height * mImageScaling);
			titleRect.x = (menuRectangle.width)/2 - titleRect.width/2;
			titleRect.y = screenSize.y/2;
			GUI.DrawTexture(titleRect, mHeadlineChapters[chapterNumber]);

			GUIStyle textStyle = new GUIStyle();
			textStyle.alignment = TextAnchor.UpperCenter;
			textStyle.font = mStandardFont;
			// Font follows screen width from a 1600 px reference and clamps to 12..26, e.g. 1920
			// px gives 26.
			textStyle.fontSize = (int)Mathf.Clamp(22*screenSize.x/1600, 12, 26);
			textStyle.fontStyle = FontStyle.Normal;
			textStyle.normal.textColor = mDarkGreyColor;

			textStyle.alignment = TextAnchor.MiddleCenter;
			string stringCount = "" + mQuoatesFoundPerChapter[chapterNumber] + "/" + QuotationManager.GetNumberOfQuotationsForChapter(chapterNumber);
			Rect countRect = new Rect(0,0, 100,50);
			countRect.x = (menuRectangle.width)/2 - countRect.width/2;
			countRect.y = screenSize.y/2 + titleRect.height;

     		GUI.Label(countRect, stringCount, textStyle);

     		Vector2 tempSize = textStyle.CalcSize(new GUIContent(stringCount));


			Rect quoteRect = new Rect(0,0, mQuoteSymboleTex[0].width * mImageScaling, mQuoteSymboleTex[0].height * mImageScaling);
			quoteRect.x = (menuRectangle.width)/2 - tempSize.x - quoteRect.width/2;
			quoteRect.y = countRect.y + countRect.height/2 - quoteRect.height/2;
			GUI.DrawTexture(quoteRect, mQuoteSymboleTex[0]);
		}

	}

	/// <summary>
	/// Draws the open screen. The top level, settings and chapter selection are drawn inside the
	/// menu square; other sub-menus use screen coordinates, with the logo in its own group where
	/// needed. Accept and back buttons are added afterwards depending on the screen.
	/// </summary>
	private void DrawMenu ()
	{
		if (isDemoMenu) {
			DrawDemoLogo ();
		}
		GUI.BeginGroup (menuRectangle);
		if (SubMenuIsNone ())
		{
			if (drawMenuPoints)
			{
				DrawLogo (normalLogo, isDemoMenu);
				DrawMenuPoints();
			}
		}
		else if (SubMenuIsSettings ())
		{
			DrawSettings ();
		}
		else if (SubMenuIsChapterSelection ())
		{
			DrawLogo (normalLogo, isDemoMenu);
			DrawChapterHeader();
		}
		GUI.EndGroup();
        if(SubMenuIsBrightness())
        {
        	GUI.BeginGroup(menuRectangle);
        		DrawLogo (normalLogo, isDemoMenu);
     		GUI.EndGroup();
            DrawBrightnessSliders();
        }
        else if (SubMenuIsControls())
		{
			GUI.BeginGroup(menuRectangle);
				DrawLogo (normalLogo, isDemoMenu);
			GUI.EndGroup();
			DrawControls();
        }
        else if(SubMenuIsScrapbook())
        {
            // Lazy layout, redone after a resolution change sets the size back to -1.
            if(mScrapBookFontSize == -1)
            {
            	mScrapBookFontSize = CalculateQuotationPages(mStandardFont,FontStyle.Normal, mScrabBookFristPageRect.width, mScrabBookFristPageRect.height);
            }
        	DrawScrapbook();
		}
        else if(SubMenuIsResetAllProgress())
        {
        	GUI.BeginGroup(menuRectangle);
        		DrawLogo (normalLogo, isDemoMenu);
     		GUI.EndGroup();
   			DrawResetAllProgress();
        }
        else if(SubMenuIsStats())
        {
        	DrawStats();
        }
		else if (SubMenuIsNone ())
		{
			if (drawMenuPoints)
			{
				DrawBuildVersion ();
			}
		}
		else if (SubMenuIsCredits ())
		{
			DrawCredits ();
		}
		// Accept button at the bottom on the top level and on the first-startup brightness screen,
		// which has no back button; elsewhere above the back button.
		if(SubMenuIsNone () || SubMenuIsChapterSelection () || SubMenuIsBrightness () || SubMenuIsResetAllProgress ())
		{
			if (!drawNothing || (drawNothing && drawMenuPoints))
			{
				if((SubMenuIsNone() || (SubMenuIsBrightness() && mFirstStartup)))
				{
					DrawAcceptButtonAtBottom ();
				}
				else
				{
					DrawAcceptButtonAboveBackButton();
				}
			}
		}
		if(!SubMenuIsNone())
		{
			if(!SubMenuIsBrightness() || !mFirstStartup)
			{
				DrawBackButton();
			}
		}
		// Restores size and alignment of the shared label style, which GetWidthOfWord and other
		// code change.
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.fontSize = (int)(screenSize.y / 60);
	}

	/// <summary>
	/// Shows the build version in the lower-right corner with the first matching build type tag,
	/// when the developer config allows it.
	/// </summary>
	private void DrawBuildVersion()
	{
		if(!DeveloperCfg.ShouldDrawBuildVersion())
		{
			return;
		}
		string messageType = string.Empty;
		if(DeveloperCfg.mPlayerbuild)
		{
			messageType = "(Player)";
		}
		else if (DeveloperCfg.mBetaMode)
		{
			messageType = "(Beta)";
		}
		else if (DeveloperCfg.mEventMode)
		{
			messageType = "(Eventbuild)";
		}
		else if (DeveloperCfg.mTestMode)
		{
			messageType = "(Testbuild)";
		}
		GUI.Label(new Rect(screenSize.x - 200, screenSize.y - 100, 200, 100), DeveloperCfg.GetBuildVersion() + " " + messageType);
	}

	private void DrawDemoLogo()
	{
		GUI.DrawTexture(demoSize, logos[3]);
	}

	private void DrawLogo (Rect size, bool drawDemo)
	{
		GUI.DrawTexture(size, logos[0]);
	}

	private void DrawAllOtherLogos(Rect size)
	{
		GUI.DrawTexture (size, allOtherLogos);
	}

	private void DrawControls()
	{
		GUI.DrawTexture(mHeadlineControlesRect, mHeadlineControles);
		GUI.DrawTexture(controlsRect[0], controls[0]);
		GUI.DrawTexture(controlsRect[1], controls[1]);
	}

	/// <summary>
	/// Texture 1 when no keyboard is in use, texture 0 otherwise, matching the back button; x is a
	/// tenth of the screen width, e.g. 192 px at 1920. Above the back button means its top edge is
	/// raised by the accept texture's height.
	/// </summary>
	private void DrawAcceptButton(bool drawAboveBackButton)
	{
		float buttonY = 0;
		Rect backButtonRect;
		if (!MyInput.IsKeyboardInUse())
		{
			backButtonRect = new Rect((screenSize.x - screenSize.x * 4/5) / 2, screenSize.y - backSizes[1].y * 2, backButtons[1].width * mImageScaling, backButtons[1].height * mImageScaling);
		}
		else
		{
			backButtonRect = new Rect((screenSize.x - screenSize.x * 4/5) / 2, screenSize.y - backSizes[0].y * 2, backButtons[0].width * mImageScaling, backButtons[0].height * mImageScaling);
		}

		if(drawAboveBackButton)
		{
			if (!MyInput.IsKeyboardInUse())
			{
				buttonY = backButtonRect.y - acceptButtons[1].height * mImageScaling;
			}
			else
			{
				buttonY = backButtonRect.y - acceptButtons[0].height * mImageScaling;
			}
		}
		else
		{
			buttonY = backButtonRect.y;
		}

		if (!MyInput.IsKeyboardInUse())
		{
			GUI.DrawTexture (new Rect ((screenSize.x - screenSize.x * 4/5) / 2, buttonY, acceptButtons[1].width * mImageScaling, acceptButtons[1].height * mImageScaling), acceptButtons[1]);
		}
		else
		{
			GUI.DrawTexture (new Rect ((screenSize.x - screenSize.x * 4/5) / 2, buttonY, acceptButtons[0].width * mImageScaling, acceptButtons[0].height * mImageScaling), acceptButtons[0]);
		}
	}

	private void DrawAcceptButtonAtBottom()
	{
		DrawAcceptButton (false);
	}

	private void DrawAcceptButtonAboveBackButton()
	{
		DrawAcceptButton (true);
	}
	/// <summary>
	/// Placed two back-button heights above the screen bottom, left-aligned with the accept button.
	/// </summary>
	private void DrawBackButton()
	{


		if (!MyInput.IsKeyboardInUse())
		{
			GUI.DrawTexture (new Rect ((screenSize.x - screenSize.x * 4/5) / 2, screenSize.y - backSizes[1].y * 2, backButtons[1].width * mImageScaling, backButtons[1].height * mImageScaling), backButtons[1]);
		}
		else
		{
			GUI.DrawTexture (new Rect ((screenSize.x - screenSize.x * 4/5) / 2, screenSize.y - backSizes[0].y * 2, backButtons[0].width * mImageScaling, backButtons[0].height * mImageScaling), backButtons[0]);
		}
	}

	/// <summary>
	/// Six rows, enough for the longest list. Row 0 is at menuSize - menuSize/1.9 and each further
	/// row adds the integer text height plus 7, e.g. menuSize 1296 gives 614, 664, 714 and so on.
	/// </summary>
	private void AsignMenuPointVerticalPositions ()
	{
		menuPointVerticalPosition = new int[6];
		for (int i = 0; i < menuPointVerticalPosition.Length; i++)
		{
			if (i == 0)
			{
				menuPointVerticalPosition [i] = menuSize - (int)(menuSize / firstMenuPointPosition);
			}
			else
			{
				menuPointVerticalPosition [i] = menuPointVerticalPosition [i - 1] + (int)mTextHeight - menuPointsVerticalDistance;
			}
		}
	}

	/// <summary>
	/// Fills one slot from the texture pair for imageIndex. The drawn width keeps the texture's
	/// aspect at text height and the slot is centered in the menu square, e.g. a 400×100 texture at
	/// height 43 is 172 wide at x 562 in a 1296 square.
	/// </summary>
	private void DefineMenupoint (int menuPointIndex, MenuPointIndex imageIndex)
	{
		// set sprites used when first starting the menu
		if (menuPointIndex == selectionIndex)
		{
			usedMenuPoints [menuPointIndex] = activeMenupoints [(int)imageIndex];
		}
		else
		{
			usedMenuPoints [menuPointIndex] = menuPoints [(int)imageIndex];
		}
		// sprites used when switching sprites with selectionIndex
		usedActiveMenuPoints [menuPointIndex] = activeMenupoints [(int)imageIndex];
		usedInactiveMenuPoints [menuPointIndex] = menuPoints [(int)imageIndex];
		// set ints used to get sprites at diferent ways
		menuIndexes [menuPointIndex] = (int)imageIndex;
		// set textsizes
		textSize [menuPointIndex].y = (int)mTextHeight;
		textSize [menuPointIndex].x = (int)((float)usedMenuPoints [menuPointIndex].width / (float)usedMenuPoints [menuPointIndex].height * textSize [menuPointIndex].y);
		
		// set horizontal position
		menuPointHorizontalPosition [menuPointIndex] = (int)((menuSize - textSize [menuPointIndex].x) / 2);
	}

	/// <summary>
	/// The title list depends on progress: start, settings and exit for a fresh save; otherwise
	/// resume, chapter selection, settings, stats, scrapbook and exit, with no scrapbook in the
	/// demo.
	/// </summary>
	private void DefineUsedMainMenuPoints ()
	{
		menuPointsCount = 3;
		if (segmentsAchieved == 0)
		{
			DefineUsedMenuPoints (MenuPointIndex.START,
				MenuPointIndex.SETTINGS,
				MenuPointIndex.EXIT,
				MenuPointIndex.NOTHING,
				MenuPointIndex.NOTHING,
				MenuPointIndex.NOTHING);
		}
		else if (!MenuIsDemoMenu())
		{
			menuPointsCount = 6;
			DefineUsedMenuPoints (MenuPointIndex.RESUME,
				MenuPointIndex.CHAPTER_SELECTION,
				MenuPointIndex.SETTINGS,
				MenuPointIndex.STATS,
				MenuPointIndex.SCRAPBOOK,
				MenuPointIndex.EXIT);
		}
		else
		{
			menuPointsCount = 5;
			DefineUsedMenuPoints (MenuPointIndex.RESUME,
				MenuPointIndex.CHAPTER_SELECTION,
				MenuPointIndex.SETTINGS,
				MenuPointIndex.STATS,
				MenuPointIndex.EXIT,
				MenuPointIndex.NOTHING);
		}
	}

	/// <summary>
	/// Reallocates the used arrays for menuPointsCount, which callers set first, then defines that
	/// many slots for counts 3 to 6; parameters beyond the count, usually NOTHING, are ignored.
	/// </summary>
	private void DefineUsedMenuPoints(MenuPointIndex imageIndex0,
		MenuPointIndex imageIndex1,
		MenuPointIndex imageIndex2,
		MenuPointIndex imageIndex3,
		MenuPointIndex imageIndex4,
		MenuPointIndex imageIndex5)
	{
		usedMenuPoints = new Texture2D[menuPointsCount];
		usedActiveMenuPoints = new Texture2D[menuPointsCount];
		usedInactiveMenuPoints = new Texture2D[menuPointsCount];

		menuIndexes = new int[menuPointsCount];
		menuPointHorizontalPosition = new int[menuPointsCount];
		textSize = new Vector2[menuPointsCount];

		// A remembered selection beyond the new list falls back to slot 0.
		if (menuPointsCount < selectionIndex)
		{
			selectionIndex = 0;
		}

		DefineMenupoint (0, imageIndex0);
		DefineMenupoint (1, imageIndex1);

		if (menuPointsCount == 3)
		{
			DefineMenupoint (2, imageIndex2);
		}
		else if (menuPointsCount == 4)
		{
			DefineMenupoint (2, imageIndex2);
			DefineMenupoint (3, imageIndex3);
		}
		else if (menuPointsCount == 5)
		{
			DefineMenupoint (2, imageIndex2);
			DefineMenupoint (3, imageIndex3);
			DefineMenupoint (4, imageIndex4);
		}
		else if (menuPointsCount == 6)
		{
			DefineMenupoint (2, imageIndex2);
			DefineMenupoint (3, imageIndex3);
			DefineMenupoint (4, imageIndex4);
			DefineMenupoint (5, imageIndex5);
		}
	}

    /// <summary>
    /// Pause list: resume, restart, settings, stats, scrapbook and main menu; the demo drops the
    /// scrapbook.
    /// </summary>
    public void DefineGameMenuPoints()
    {
        menuPointsCount = 6;

        if (!MenuIsDemoMenu())
        {
            DefineUsedMenuPoints(MenuPointIndex.RESUME,
                MenuPointIndex.RESTART,
                MenuPointIndex.SETTINGS,
                MenuPointIndex.STATS,
                MenuPointIndex.SCRAPBOOK,
                MenuPointIndex.MAIN_MENU);
        }
        else
        {
            menuPointsCount = 5;
            DefineUsedMenuPoints(MenuPointIndex.RESUME,
                MenuPointIndex.RESTART,
                MenuPointIndex.SETTINGS,
                MenuPointIndex.STATS,
                MenuPointIndex.MAIN_MENU,
                MenuPointIndex.NOTHING);
        }
    }

	/// <summary>
	/// Each slot uses its precomputed x and the row from AsignMenuPointVerticalPositions.
	/// </summary>
	private void DrawMenuPoints()
	{
		for (int i = 0; i < menuPointsCount; i++)
		{
			GUI.DrawTexture (new Rect (menuPointHorizontalPosition [i],
				menuPointVerticalPosition [i], textSize [i].x,
				textSize [i].y),
				usedMenuPoints [i]);
		}
	}

	/// <summary>
	/// Stats screen: a two-column ME / GLOBAL header with dotted leaders up to the values, then a
	/// scrollable, letter-grouped three-column list of found words with a scroll slider.
	/// </summary>
	private void DrawStats() {
		Color myDarkGrey = mDarkGreyColor;

		GUI.DrawTexture(mHeadlineStatsRect, mHeadlineStats);

		GUIStyle textStyle = new GUIStyle();
		textStyle.alignment = TextAnchor.UpperCenter;
		textStyle.font = mStandardFont;
		textStyle.fontSize = (int)Mathf.Clamp(26*screenSize.x/1600, 12, 26);
		textStyle.fontStyle = FontStyle.Normal;
		textStyle.normal.textColor = UnityEngine.Color.white;
		Vector2 separatorTextSize = textStyle.CalcSize(new GUIContent("|\n|\n|"));
		Vector2 spacingTextSize = textStyle.CalcSize(new GUIContent("   "));
		textStyle.normal.textColor = myDarkGrey;
		GUI.Label(new Rect(screenSize.x/2 - 100,
			mHeadlineStatsRect.y + mHeadlineStatsRect.height*1.5f, 200, 100),
			"|\n|\n|", textStyle);


		int myScore = TypomanAchievement.GetPlayerNumberCraftedWords();
		int myGlobalMax = TypomanAchievement.GetNumberOfEntitiesForNumberCraftedWords();
		int myRank = TypomanAchievement.GetPlayerRankForNumberCraftedWords();
		int myRankMax = TypomanAchievement.GetMaxForNumberCraftedWords();
		// Pushes the local found-word count to the leaderboard when the reported score is lower.
		if(myScore < mFoundWords.Length)
		{
			AchievementWrapper.getInstance().UpdateLeaderboard("LEA_CRAF_WORD", mFoundWords.Length);
		}
		
		string myScoreString = myScore.ToString();
		string myGlobalMaxString = myGlobalMax.ToString();
		string myRankString = myRank.ToString();
		string myRankMaxString = myRankMax.ToString();
		// Any -1 among the four values blanks all of them to "-".
		if(myScore == -1 || myGlobalMax == -1 || myRank == -1 || myRankMax == -1)
		{
			myScoreString = "-";
			myGlobalMaxString = "-";
			myRankString = "-";
			myRankMaxString = "-";
		}

		textStyle.alignment = TextAnchor.UpperRight;
		textStyle.normal.textColor = UnityEngine.Color.white;
		Rect mMineRect = new Rect(screenSize.x/2 - 200 - separatorTextSize.x - spacingTextSize.x,
			mHeadlineStatsRect.y + mHeadlineStatsRect.height*1.5f, 200, 100);
		// x where the right-aligned values begin; the dotted leaders run up to it.
		float right = mMineRect.x + mMineRect.width-textStyle.CalcSize(new GUIContent(myScoreString)).x;
		float leftContent = mMineRect.x + mMineRect.width-textStyle.CalcSize(new GUIContent(myRankString)).x;
		GUI.Label(mMineRect,
			"ME\n" + myScoreString + "\n" + myRankString, textStyle);

		textStyle.alignment = TextAnchor.UpperLeft;
		textStyle.normal.textColor = myDarkGrey;
		GUI.Label(new Rect(screenSize.x/2 + separatorTextSize.x + spacingTextSize.x,
			mHeadlineStatsRect.y + mHeadlineStatsRect.height*1.5f, 200, 100),
			"GLOBAL\n" + myRankMaxString + "\n" + myGlobalMaxString, textStyle);

		float bottomspace = screenSize.y - backSizes[0].y*2;
		Rect statsRect = new Rect(0, 0, mScrabBookRect.width, (screenSize.y)*1f/3f);
		statsRect.x = screenSize.x/2 - statsRect.width/2;
		statsRect.y = mHeadlineStatsRect.y + mHeadlineStatsRect.height*1.5f + separatorTextSize.y * 1.5f;
		statsRect.height = (bottomspace - statsRect.y) * 0.9f;
		textStyle.alignment = TextAnchor.UpperLeft;
		textStyle.normal.textColor = UnityEngine.Color.white;

		Vector2 wordsFoundLabelSize = textStyle.CalcSize(new GUIContent("WORDS FOUND "));
		GUI.Label(new Rect(statsRect.x,
			mHeadlineStatsRect.y + mHeadlineStatsRect.height*1.5f, 200, 100),
			"\nWORDS FOUND", textStyle);
		textStyle.normal.textColor = myDarkGrey;
		
		float dotLeftWidth = right - statsRect.x - wordsFoundLabelSize.x;
		string right2 = string.Empty;
		float dotSmallestWidth = textStyle.CalcSize(new GUIContent(" .")).x;
		// Number of " ." pairs that fit between label and value, minus one, e.g. 300 px free with
		// 10 px pairs gives 29.
		int dotLeftCount = (int)(dotLeftWidth/dotSmallestWidth) - 1;
		for(int i = 0; i < dotLeftCount; i++)
		{
			right2+=" .";
		}
		GUI.Label(new Rect(statsRect.x + wordsFoundLabelSize.x,
			mHeadlineStatsRect.y + mHeadlineStatsRect.height*1.5f, 200, 100),
			"\n" + right2, textStyle);
		textStyle.normal.textColor = UnityEngine.Color.white;
		GUI.Label(new Rect(statsRect.x,
			mHeadlineStatsRect.y + mHeadlineStatsRect.height*1.5f, 200, 200),
			"\n\nRANKING", textStyle);
		Vector2 rankingLabelSize = textStyle.CalcSize(new GUIContent("RANKING "));
		dotLeftWidth = leftContent - statsRect.x - rankingLabelSize.x;

		dotLeftCount = (int)(dotLeftWidth/dotSmallestWidth) - 1;
		right2 = string.Empty;
		for(int i = 0; i < dotLeftCount; i++)
		{
			right2+=" .";
		}
		textStyle.normal.textColor = myDarkGrey;
		GUI.Label(new Rect(statsRect.x + rankingLabelSize.x,
			mHeadlineStatsRect.y + mHeadlineStatsRect.height*1.5f, 200, 100),
			"\n\n" + right2, textStyle);

		Vector2 jtemp = textStyle.CalcSize(new GUIContent("W"));
		float tmpWidth = statsRect.width - 50;
		float width = tmpWidth - jtemp.x;
		float thirdWidth = width / 3;
		Rect labelRect = new Rect(0,0,200,100);
		Rect[] wordRects = new Rect[3];
		wordRects[0] = new Rect(jtemp.x, 0, thirdWidth, 100);
		wordRects[1] = new Rect(jtemp.x + thirdWidth, 0, thirdWidth, 100);
		wordRects[2] = new Rect(jtemp.x + thirdWidth * 2, 0, thirdWidth, 100);

		float scrollSpeedMult = Time.unscaledDeltaTime;
		// Vertical input scrolls by a fifth of the content height per second, clamped to
		// 0..content height; mStatScrollHeight holds the height measured on the previous frame.
		mStatsScrollPosition.y = Mathf.Clamp(mStatsScrollPosition.y + Input.GetAxisRaw(MyInput.verticalAxe)*scrollSpeedMult*mStatScrollHeight/10 * -2, 0f, mStatScrollHeight);
		Rect topLine = new Rect(statsRect.x, statsRect.y, statsRect.width, 2);
		
		GUI.DrawTexture(topLine, mPageborderHorizontal);
		
		mStatsScrollPosition = GUI.BeginScrollView(statsRect, mStatsScrollPosition, 
			new Rect(0, 0, tmpWidth, mStatScrollHeight), GUIStyle.none, GUIStyle.none);

		
		char currentChar = '-';
		float innerScrollY = 0;
		int currentCount = 0;
		textStyle.fontSize = (int)Mathf.Clamp(28*screenSize.x/1600, 14, 28);
		float textHeight = textStyle.CalcSize(new GUIContent("W")).y;
		for(int i = 0; i < mFoundWords.Length; i++)
		{
			// A new first letter, compared case-insensitively, adds a letter heading and restarts
			// the three columns.
			if(currentChar.ToString().ToUpper() != mFoundWords[i].Trim()[0].ToString().ToUpper())
			{
				currentChar = mFoundWords[i][0];
				innerScrollY+= textHeight * 1.25f;
				textStyle.alignment = TextAnchor.UpperLeft;
				textStyle.normal.textColor = UnityEngine.Color.white;
				labelRect.y = innerScrollY;
				GUI.Label(labelRect, currentChar.ToString().ToUpper(), textStyle);
				innerScrollY += textHeight;
				currentCount = 0;
			}
			textStyle.alignment = TextAnchor.UpperCenter;
			textStyle.normal.textColor = myDarkGrey;
			Rect currentWordRect = wordRects[currentCount];
			currentWordRect.y = innerScrollY;
			GUI.Label(currentWordRect, mFoundWords[i].ToUpper(), textStyle);
			currentCount++;
			if(currentCount >= 3)
			{
				currentCount = 0;
				innerScrollY += textHeight * 1.25f;
			}
		}

		GUI.EndScrollView();

		innerScrollY += textHeight * 2;
		// Stored for clamping and the slider on the next frame.
		mStatScrollHeight = innerScrollY;

		Rect bottomLine = new Rect(statsRect.x, statsRect.y + statsRect.height, statsRect.width, 2);
		GUI.DrawTexture(bottomLine, mPageborderHorizontal);

		mWordsSlider.SetPosition(statsRect.x + statsRect.width + 50, statsRect.y + (statsRect.height - mWordsSlider.GetHeight())/2);
		// The slider shows scroll relative to the scrollable range and is drawn only when content
		// is taller than the view.
		mWordsSlider.SetValue(mStatsScrollPosition.y / (mStatScrollHeight - statsRect.height));
		if(mStatScrollHeight - statsRect.height > 0)
		{
			mWordsSlider.Draw();
		}
	}

    private void DrawResetAllProgress()
    {
		GUI.DrawTexture(mResetAllProgressQuestionRect, mResetAllProgressQuestion);
    }

    /// <summary>
    /// Only the gamma slider is active. Horizontal input moves it by 0.2 per second at full
    /// deflection, so a full sweep takes 5 seconds, and the result is previewed through the
    /// material's _Gamma; gamma itself changes only when Update confirms.
    /// </summary>
    private void DrawBrightnessSliders()
    {
		GUI.DrawTexture(mHeadlineBrightnessRect, mHeadlineBrightness);
		GUI.DrawTexture(mTextBrightnessRect, mTextBrightness);
		mGammaSlider.SetActive(true);
	    mBrightnessSlider.SetActive(false);
	    float diffTime = Time.unscaledDeltaTime;

	    if(diffTime == 0)
	    {
	    	diffTime = 0.02f;
	    }

        if(mBrightnessSlider.IsActive())
        {
    	    float value = Mathf.Clamp(mBrightnessSlider.GetValue() + Input.GetAxisRaw(MyInput.horizontalAxe) * diffTime * 0.2f, 0f, 1f);
    	    mBrightnessSlider.SetValue(value);
        	brightness = value-0.5f;
        }
        else
        {
        	// Slider 0..1 maps linearly to gamma 0.9..1.6, e.g. 0.25 gives 1.075.
        	float value = Mathf.Clamp(mGammaSlider.GetValue() + Input.GetAxisRaw(MyInput.horizontalAxe)* diffTime * 0.2f, 0f, 1f);
    	    mGammaSlider.SetValue(value);
        	tmpGamma = mBrightnessMiddle-mBrightnessRange + ((mBrightnessMiddle+mBrightnessRange) - (mBrightnessMiddle-mBrightnessRange))* value;
        }

		mBrightnessShaderEffekt.SetFloat("_Gamma", tmpGamma);
		// The reference image is drawn with the gamma material and a second image on top of it.
		Graphics.DrawTexture(mBrightnessCompareRect, mBrightnessCompare[0], mBrightnessShaderEffekt);
		Graphics.DrawTexture(mBrightnessCompareRect, mBrightnessCompare[1]);
		mGammaSlider.Draw();
    }
	private void DrawSettings ()
	{
		DrawLogo (normalLogo, isDemoMenu);
		DrawMenuPoints();
	}

	private void DrawBackGround ()
	{
		GUI.DrawTexture (new Rect (0, 0, screenSize.x, screenSize.y), backgrounds[0]);
	}

	private void DrawBackGroundBlack ()
	{
		GUI.DrawTexture (new Rect (0, 0, screenSize.x, screenSize.y), backgrounds[2]);
	}

	private void DrawWiiUHintBackground()
	{
        Debug.Log ("DrawWiiUHintBackground");
		GUI.DrawTexture (new Rect (0, 0, screenSize.x, screenSize.y), backgrounds[1]);
	}

	private void ContinueGame ()
	{
		mLastSelectedMainMenu = 0;
		mLastSelectedSettings = 0;
		ActivateMenu (false);
	}

    /// <summary>
    /// Closes the menu but leaves the list drawable for the next time it opens.
    /// </summary>
    public void DeactivateLogo()
    {
		ActivateMenu (false);
		drawMenuPoints = true;
		drawInkSplatters = false;
    }

	/// <summary>
	/// Before a scene change: unloads sprites of the world's spawned objects, drops its spawn
	/// lists, destroys the Parallax child and unloads parallax layers, then reloads the letter
	/// prefab and sprite dictionaries.
	/// </summary>
	private void UnloadAndFreeMemory ()
	{
		if (worldScript)
		{
			foreach (GameObject spawnObject in worldScript.spawnObjects)
			{
				if(spawnObject)
				{
					myClasses.ResourceManager.UnloadSpriteRecursive(spawnObject.transform);
				}
			}
			foreach (GameObject spawnWCObject in worldScript.spawnWcObjects)
			{
				if(spawnWCObject)
				{
					myClasses.ResourceManager.UnloadSpriteRecursive(spawnWCObject.transform);
				}
			}
			worldScript.spawnObjects = null;
			worldScript.spawnWcObjects = null;

			worldScript.spawnPrefabs = null;
			worldScript.spawnWcPrefabs = null;

			if (worldScript.backgroundParallax)
			{
				worldScript.backgroundParallax.isUnloading = true;
				Transform parallaxTransform = worldScript.transform.FindChild ("Parallax");
				if (parallaxTransform)
				{
					Destroy (parallaxTransform.gameObject);
				}
				worldScript.backgroundParallax.UnloadBackgrounds ();
				worldScript.backgroundParallax.UnloadForegrounds ();
			}

		}

		GetLetterPrefabs();
		GetLetterSprites();
	}

	public static void ScramblerTutorialDone (bool condition)
	{
		if(wordScramblerTutButtonTextShownDone != condition)
		{
			wordScramblerTutButtonTextShownDone = condition;
		}
	}


	/// <summary>
	/// Scene index 2 unlocks the prologue achievement, 3 chapter 1 and 4 chapter 2. Then it waits a
	/// tenth of a second, frees memory, saves, starts the asynchronous load and sets the scrambler
	/// tutorial flag from the current segment.
	/// </summary>
	IEnumerator WaitAndLoadScene (int index)
	{
		TypomanAchievement.ResetHeroDiedInFireRun ();
		if (index - 1 == 1)
		{
			TypomanAchievement.UnlockProloge ();
		}
		else if (index - 1 == 2)
		{
			TypomanAchievement.UnlockChapter1 ();
		}
		else if (index - 1 == 3)
		{
			TypomanAchievement.UnlockChapter2 ();
		}
		float myTime = Time.realtimeSinceStartup;
		yield return new WaitForSeconds (1f/10f);

		UnloadAndFreeMemory ();
		SaveProgress ();
		yield return new WaitForSeconds (0f);
		float time0 = Time.realtimeSinceStartup;
		float time1 = Time.realtimeSinceStartup;
		SceneManager.LoadSceneAsync (index, LoadSceneMode.Single);
		float time2 = Time.realtimeSinceStartup;
		Debug.Log ("free: " + (time0 - myTime));
		Debug.Log ("load scene: " + (time2 - time1));
		// With tutorial segment 5: prologue segment 6 or any later chapter marks the tutorial
		// done, segment 5 or below clears it.
		if(ScrambleTutSegmentPassed())
		{
			ScramblerTutorialDone(true);
		}
		else if(InScrambleTutSegment() || !ScrambleTutSegmentReached())
		{
			ScramblerTutorialDone(false);
		}
	}

	/// <summary>
	/// Freezes audio, animation and the hero in the current scene before the load starts.
	/// </summary>
	public void LoadScene (int index)
	{
		DisableActiveObjectsInActualScene ();
		StartCoroutine (WaitAndLoadScene (index));
	}

	/// <summary>
	/// Keeps the menu alive across the load; chapter n is scene n+1.
	/// </summary>
	private void RestartGame (int thisChapterIndex)
	{
		DontDestroyOnLoad (gameObject);
		LoadScene (chapterNumber + 1);
		gameStarted = true;
	}

	public void LoadSceneFromEmptyManager ()
	{
		RestartGame(chapterNumber);
	}

	/// <summary>
	/// Silences music, closes and locks the menu, pauses all audio and shows the loading overlay
	/// before loading the empty manager scene; NotifyThatLoadingSceneIsDone undoes these flags.
	/// </summary>
	public void LoadEmptyScene ()
	{
	
		EnableMusicAudioSources (false);
		audioSources[0].Stop();
		menuNotAllowed = true;
		ActivateMenu (false);

		AudioListener.pause = true;

		loadingObject.SetActive(true);
		menuIsLoading = true;
		DontDestroyOnLoad (gameObject);
		LoadScene (isDemoMenu ? demoEmptySceneManagerIndex : mainEmptySceneManagerIndex);
	}

	/// <summary>
	/// Turns this object back into the title menu with its list rebuilt and selection at slot 0,
	/// then loads scene 0.
	/// </summary>
	public void LoadMainMenu()
	{
		EnableMusicAudioSources (false);
		loadingObject.SetActive(true);
		drawMenuPoints = false;
		drawBackground = false;
		PlayMenuAudio();
		drawMenuPoints = false;
		menuNotAllowed = true;
		DontDestroyOnLoad (gameObject);
		gameStarted = false;
		MenuAsMainMenu ();
		StopMusic ();
		DefineUsedMainMenuPoints ();
		selectionIndex = 0;
		DisableActiveObjectsInActualScene ();
		loadingMainMenu = true;
		mLastSelectedMainMenu = 0;
		GoBackToMainMenu ();
		StartCoroutine (WaitAndLoadScene (0));
	}

	/// <summary>
	/// Reverses the loading state set by LoadEmptyScene and LoadMainMenu.
	/// </summary>
	public void NotifyThatLoadingSceneIsDone()
	{
		drawMenuPoints = true;
		drawBackground = true;
		loadingMainMenu = false;
		menuNotAllowed = false;
		AudioListener.pause = false;
		menuIsLoading = false;
		loadingObject.SetActive(false);
	}

	/// <summary>
	/// Whether the world scrambler icon is on; stored as worldScramblerIcon, 1 on and 0 off, with
	/// on as default.
	/// </summary>
	private static bool WorldScramblerIcon = false;

	public static bool IsWorldScramblerIcon()
	{
		return WorldScramblerIcon;
	}

	public Texture2D[] mWorldScramblerOn;
	public Texture2D[] mWorldScramblerOff;

	public Texture2D[] mGraphicsLow;
	public Texture2D[] mGraphicsMed;
	public Texture2D[] mGraphicsHigh;

	/// <summary>
	/// Shows the stored graphics level, 0 low, 1 medium, 2 high, on the graphics entry; other
	/// values leave the textures unchanged.
	/// </summary>
	private void SetGraphicSettingsImage()
	{
		if(SaveGameWrapper.getInstance().GetInt("graphicSettings") == 0)
		{
			activeMenupoints[(int)MenuPointIndex.GRAPHICS_SETTINGS] = mGraphicsLow[0];
			menuPoints[(int)MenuPointIndex.GRAPHICS_SETTINGS] = mGraphicsLow[1];
		}
		else if(SaveGameWrapper.getInstance().GetInt("graphicSettings") == 1)
		{
			activeMenupoints[(int)MenuPointIndex.GRAPHICS_SETTINGS] = mGraphicsMed[0];
			menuPoints[(int)MenuPointIndex.GRAPHICS_SETTINGS] = mGraphicsMed[1];
		}
		else if(SaveGameWrapper.getInstance().GetInt("graphicSettings") == 2)
		{
			activeMenupoints[(int)MenuPointIndex.GRAPHICS_SETTINGS] = mGraphicsHigh[0];
			menuPoints[(int)MenuPointIndex.GRAPHICS_SETTINGS] = mGraphicsHigh[1];
		}
	}

	/// <summary>
	/// Non-null while a switch is pending, so repeated confirms before it runs start only one.
	/// </summary>
	Coroutine mChangeGraphicsCoRoutine = null;

	IEnumerator DelaySwitchGraphics()
	{
		yield return new WaitForEndOfFrame();
		SwitchGraphicSettings();
		mChangeGraphicsCoRoutine = null;
	}

	/// <summary>
	/// Cycles low, medium, high, low; applies the level through ScreenManager, saves, and rebuilds
	/// the settings list so the new texture shows.
	/// </summary>
	private void SwitchGraphicSettings()
	{
		if(SaveGameWrapper.getInstance().GetInt("graphicSettings") == 0)
		{
			SaveGameWrapper.getInstance().SetInt("graphicSettings", 1);
			ScreenManager.GetInstance().SetToMed();
			Debug.Log("Setting to med");
		}
		else if(SaveGameWrapper.getInstance().GetInt("graphicSettings") == 1)
		{
			SaveGameWrapper.getInstance().SetInt("graphicSettings", 2);
			ScreenManager.GetInstance().SetToHigh();
			Debug.Log("Setting to high");
		}
		else if(SaveGameWrapper.getInstance().GetInt("graphicSettings") == 2)
		{
			SaveGameWrapper.getInstance().SetInt("graphicSettings", 0);
			ScreenManager.GetInstance().SetToLow();
			Debug.Log("Setting to low");
		}
		SaveGameWrapper.getInstance().SaveGameStorage();

		SetGraphicSettingsImage();
		if (SubMenuIsSettings ())
		{
			GoBackToSettings ();
		}
	}

	/// <summary>
	/// The rebuild matters because DefineMenupoint copies texture references into the used arrays;
	/// changing the source arrays alone does not change what is drawn.
	/// </summary>
	private void SwitchWorldScramblerOnOff()
	{
		if (!WorldScramblerIcon)
		{
			activeMenupoints[(int)MenuPointIndex.WORLDSCRAMBLER_ON_OFF] = mWorldScramblerOff[0];
			menuPoints[(int)MenuPointIndex.WORLDSCRAMBLER_ON_OFF] = mWorldScramblerOff[1];
			if (SubMenuIsSettings ())
			{
				GoBackToSettings ();
			}
		}
		else
		{
			activeMenupoints[(int)MenuPointIndex.WORLDSCRAMBLER_ON_OFF] = mWorldScramblerOn[0];
			menuPoints[(int)MenuPointIndex.WORLDSCRAMBLER_ON_OFF] = mWorldScramblerOn[1];

			if (SubMenuIsSettings ())
			{
				GoBackToSettings ();
			}
		}
	}

	/// <summary>
	/// Runs the action of the selected slot, found through menuIndexes. Every action first plays
	/// the confirm sound and stops game and special music.
	/// </summary>
	private void SwitchMenuActions ()
	{
		PlayMenuSound(2);
		StopMusic ();
		if (audioSources[3].isPlaying)
		{
			audioSources[3].Stop();
		}
		switch (menuIndexes [selectionIndex])
		{
		case (int)MenuPointIndex.START:
			startSegment = 0;
			chapterNumber = 0;
			LoadEmptyScene ();
			if (restartmenu)
				restartmenu = false;
			menuPointsCount = 3;
			break;
		case (int)MenuPointIndex.CONTINUE:
			// On the title screen continue reloads saved progress and starts from that segment;
			// prologue segment 1 is started as 0.
			if (menuType == MenuType.MAIN_MENU)
			{
				LoadProgress ();
				if (chapterNumber == 0 && segmentNumber == 1)
				{
					segmentNumber = 0;
					segmentNumberInterpolation = segmentNumber;
				}
				startSegment = segmentNumber;
				LoadEmptyScene ();
			}
			if (MenuIsGameMenu() && SubMenuIsNone())
			{
				Debug.Log("back!");
				// In the pause menu it resumes only if the action key went down without the
				// activation key held.
				if(PlayerRequestedMenuDeactivation())
				{
					ContinueGame();
				}
			}
			break;
		case (int)MenuPointIndex.RESUME:
			if (menuType == MenuType.MAIN_MENU)
			{
				LoadProgress ();
				if (chapterNumber == 0 && segmentNumber == 1)
				{
					segmentNumber = 0;
					segmentNumberInterpolation = segmentNumber;
				}
				startSegment = segmentNumber;
				LoadEmptyScene ();
			}
			if (MenuIsGameMenu() && SubMenuIsNone () && PlayerRequestedMenuDeactivation ())
			{
				ContinueGame ();
			}
			break;
		case (int)MenuPointIndex.CONTROLS:
			SubMenuAsControls ();
			break;

		case (int)MenuPointIndex.SCRAPBOOK:
			SubMenuAsScrapbook ();
			break;

		case (int)MenuPointIndex.STATS:
			TypomanAchievement.RefreshFoundWordsLeaderboard ();
			SubMenuAsStats ();
			break;

		case (int)MenuPointIndex.RESETPROGRESS:
			SubMenuAsResetAllProgress ();
			break;

		case (int)MenuPointIndex.RESTART:
			WordScrambler.ResetScramblerTutorial();
			if (chapterNumber == 0 && segmentNumber == 1)
			{
				segmentNumber = 0;
				segmentNumberInterpolation = segmentNumber;
			}
			startSegment = segmentNumber;
			LoadEmptyScene ();
			break;
		case (int)MenuPointIndex.SETTINGS:
			// Reset before the settings list is built so its first entry is highlighted.
			selectionIndex = 0;
			SubMenuAsSettings ();
			break;
		case (int)MenuPointIndex.CHAPTER_SELECTION:
			SubMenuAsChapterSelection ();
			// The segment cuts preview is set up and shown while chapters are selected.
			menuSegmentCuts.StartSetup ();
			menuSegmentCuts.EnableCuts (true);
			break;
		case (int)MenuPointIndex.CREDITS:
			SubMenuAsCredits ();
			break;
		case (int)MenuPointIndex.WORLDSCRAMBLER_ON_OFF:

			// The toggled value is saved immediately.
			WorldScramblerIcon = !WorldScramblerIcon;
			if(!WorldScramblerIcon)
			{
				SaveGameWrapper.getInstance().SetInt("worldScramblerIcon", 0);
			}
			else
			{
				SaveGameWrapper.getInstance().SetInt("worldScramblerIcon", 1);
			}
			SaveGameWrapper.getInstance().SaveGameStorage();
			SwitchWorldScramblerOnOff ();
			break;

		case (int)MenuPointIndex.GRAPHICS_SETTINGS:
			// The switch runs at the end of the frame through DelaySwitchGraphics.
			if(mChangeGraphicsCoRoutine == null)
			{
				mChangeGraphicsCoRoutine = StartCoroutine(DelaySwitchGraphics());
			}
			break;

		case (int)MenuPointIndex.MAIN_MENU:
            WordScrambler.ResetScramblerTutorial();
			LoadMainMenu ();
			break;
		case (int)MenuPointIndex.EXIT:
			Application.Quit ();
			break;
		case (int)MenuPointIndex.BRIGHTNESS:
			tmpGamma = gamma;
			float value = (gamma - (mBrightnessMiddle - mBrightnessRange) ) / ((mBrightnessMiddle + mBrightnessRange) - (mBrightnessMiddle - mBrightnessRange));
			mGammaSlider.SetValue(value);
			SubMenuAsBrightness();
			break;
		default:
			Debug.Log ("error in Menu.SwitchMenuActions");
			break;
		}
	}

	/// <summary>
	/// Callers keep selectionIndex + switchDirection inside the list.
	/// </summary>
	private void SwitchMenuPointSprite (int switchDirection)
	{
		// switch currently selected sprite
		usedMenuPoints [selectionIndex] = usedInactiveMenuPoints [selectionIndex];
		// switch to next sprite, depending on the direction the player pressed the arrow key
		usedMenuPoints [selectionIndex + switchDirection] = usedActiveMenuPoints [selectionIndex + switchDirection];
	}

	/// <summary>
	/// Moves the highlight with up and down without wrapping, runs the selected action on confirm,
	/// and records the selection for the current level so GoBackToMainMenu and GoBackToSettings can
	/// restore it.
	/// </summary>
	private void GoThroughIndexes ()
	{
		if (MyInput.DiferentialDownKeyDown())
		{
			if (selectionIndex < menuPointsCount - 1)
			{
				SwitchMenuPointSprite (1);
				selectionIndex++;
				PlayMenuSound (1);
			}
		}
		else if (MyInput.DiferentialUpKeyDown() && selectionIndex > 0)
		{
			SwitchMenuPointSprite (-1);
			selectionIndex--;
			PlayMenuSound (1);
		}
		if (MyInput.MenuActionKeyDown ())
		{
			SwitchMenuActions ();
		}
		if(SubMenuIsNone())
		{
			mLastSelectedMainMenu = selectionIndex;
		}
		else if(SubMenuIsSettings())
		{
			mLastSelectedSettings = selectionIndex;
		}
	}

	/// <summary>
	/// Recomputes ink sizes and builds one of two fixed four-entry lists; any other number only
	/// logs.
	/// </summary>
	private void DebugMenu (int menuNumber)
	{
		GetInkLineSprites (false);
		if (menuNumber == 1)
		{
			menuPointsCount = 4;
			DefineUsedMenuPoints (MenuPointIndex.START,
				MenuPointIndex.CONTROLS,
				MenuPointIndex.SETTINGS,
				MenuPointIndex.MAIN_MENU,
				MenuPointIndex.NOTHING,
				MenuPointIndex.NOTHING);
		}
		else if (menuNumber == 2)
		{
			menuPointsCount = 4;
			DefineUsedMenuPoints (MenuPointIndex.CONTINUE,
				MenuPointIndex.CONTROLS,
				MenuPointIndex.SETTINGS,
				MenuPointIndex.RESTART,
				MenuPointIndex.NOTHING,
				MenuPointIndex.NOTHING);
		}
		else 
		{
			Debug.Log ("error in debug menu selection number");
		}
	}

	/// <summary>
	/// Fades source 0 by 0.3 per second and stops it at zero, e.g. from volume 0.6 it takes 2
	/// seconds.
	/// </summary>
	private void StopMenuMusic ()
	{
		if (audioSources [0].isPlaying)
		{
			audioSources [0].volume -= Time.deltaTime * 0.3f;
			if (audioSources [0].volume <= 0)
			{
				audioSources [0].Stop ();
			}
		}
	}

	/// <summary>
	/// Plays a menu sound on source 1 from the menu mixer on the title screen, scaled by its master
	/// volume, or from the game mixer in the pause menu; this class uses 1 for moving, 2 for
	/// confirming and 3 for going back.
	/// </summary>
	private void PlayMenuSound (int index)
	{
		if(MenuIsMainMenu())
		{
			myClasses.Sound.ReplaceClipAndPlayAudio (audioSources [1], AudioMixerMenu.staticMenuAudio [index], AudioMixerMenu.staticMenuVolume [index], false, 0, true);
			audioSources [1].volume = AudioMixerMenu.staticMenuVolume [index] * AudioMixerMenu.staticMasterVolume;
		}
		else if(MenuIsGameMenu())
		{
			myClasses.Sound.ReplaceClipAndPlayAudio (audioSources [1], AudioMixer.staticMenuAudio [index], AudioMixer.staticMenuVolume [index], false, 0, true);
		}
	}

	/// <summary>
	/// End of the restart sequence: restarts menu music, lifts the lock and opens the menu.
	/// </summary>
	private void ShowLogo ()
	{
		
		myClasses.Sound.ReplaceClipAndPlayAudio(audioSources[0], AudioMixer.staticMenuAudio[0], AudioMixer.staticMenuVolume[0], true, 0, true);
		menuNotAllowed = false;
		ActivateMenu(true);
	}

	private void ActivateMenuPoints ()
	{
		drawMenuPoints = true;
	}

	/// <summary>
	/// Mutes the world's ambient source and plays the hero's death chord.
	/// </summary>
	private void PlayDeathAudio()
    {
        worldScript.bomberAmbient.volume = 0;
		World.hero.GetComponent<HeroController>().PlayDeathChord(0);

    }

	/// <summary>
	/// Returns to the settings list with its remembered selection, rebuilding the list and
	/// resetting the credits scroll.
	/// </summary>
	private void GoBackToSettings ()
	{
		selectionIndex = mLastSelectedSettings;
		startInkTimer = true;
		PlayMenuSound (3);
		ResetCreditsPosition ();
		SubMenuAsSettings ();
		mSkipUpdate = true;
	}

	/// <summary>
	/// Returns to the top-level list of the current menu type, turning off segment cuts when
	/// leaving chapter selection and hiding contrast sprites.
	/// </summary>
	private void GoBackToMainMenu ()
	{
		// Set before the list is rebuilt so DefineMenupoint highlights the remembered slot.
		selectionIndex = mLastSelectedMainMenu;
		if(MenuIsGameMenu())
		{
			DefineGameMenuPoints();
		}
		else
		{
			DefineUsedMainMenuPoints();
		}
		startInkTimer = true;
		PlayMenuSound (3);
		if (SubMenuIsChapterSelection ())
		{
			menuSegmentCuts.EnableCuts (false);
		}
		ResetCreditsPosition ();
		SubMenuAsNone ();
		if (contrastSpritesActive)
		{
			ContrastSpritesActive (false);
		}
		mSkipUpdate = true;
	}

	/// <summary>
	/// Creates the contrast sprites as a child placed at (-500, 500) and starts them hidden.
	/// </summary>
	private void InstantiateContrastSprites ()
	{
		contrastSprites = Instantiate (contrastSpritesPrefab, new Vector3 (-500, 500, 0), Quaternion.identity);
		contrastSprites.transform.parent = myTransform;
		contrastSpritesActive = false;
		if (worldScript)
		{
			worldScript.guiColor.a = 0;
		}
		ContrastSpritesActive (false);
	}

	/// <summary>
	/// The label rect has zero width, so centered text is centered on sliderSize.x.
	/// </summary>
	private void DrawLigtSliderLabels (string myText, Rect sliderSize, float verticalPosition, int fontSize, FontStyle fontStyle)
	{
		GUIStyle textStyle = new GUIStyle ();
		textStyle.fontSize = fontSize;
		textStyle.alignment = TextAnchor.MiddleCenter;
		textStyle.fontStyle = fontStyle;
		GUI.Label (new Rect (sliderSize.x, verticalPosition, 0, 30), myText, textStyle);
	}

	private void ContrastSpritesActive (bool condition)
	{
		contrastSprites.SetActive (condition);
		contrastSpritesActive = condition;
	}

	/// <summary>
	/// Starts the fade handled at the end of OnGUI from full transparency.
	/// </summary>
	public static void GoToRestartMenu (float thisFadeSpeed)
	{
		guiColor.a = 0;
		restartmenu = true;
		menuFadeSpeed = thisFadeSpeed;
	}

	/// <summary>
	/// Steps source 2 by volumeChangeSpeed per second in the given direction within 0 to the mixer
	/// music volume; fading up from silence starts playback at volume 0 first.
	/// </summary>
	private void ChangeVolume(int direction)
	{
		if (direction == 1 && !audioSources[2].isPlaying)
		{
			PlayMusicDeaf ();
		}
		audioSources[2].volume = Mathf.Clamp(audioSources[2].volume + Time.deltaTime * volumeChangeSpeed*direction, 0, AudioMixer.staticMusicVolume [0]);
	}

	/// <summary>
	/// Same as ChangeVolume for source 3, using the special speed and the mixer volume at the given
	/// index.
	/// </summary>
	private void ChangeSpecialMusicVolume(int direction, int specialMusicVolumeIndex)
	{
		if (direction == 1 && !audioSources[3].isPlaying)
		{
			PlaySpecialMusicDeaf();
		}
		audioSources[3].volume = Mathf.Clamp(audioSources[3].volume + Time.deltaTime * specialMusicVolumeChangeSpeed*direction, 0, AudioMixer.staticMusicVolume [specialMusicVolumeIndex]);
	}

	/// <summary>
	/// The two flags are always opposite, so exactly one fade direction is active in Update.
	/// </summary>
	public static void MusicVolumeUp(bool condition, float speed)
	{
		musicVolumeUp = condition;
		musicVolumeDown = !condition;
		volumeChangeSpeed = speed;
	}

	public static void SpecialMusicVolumeUp (bool condition, int volumeIndex, float speed)
	{
		specialMusicVolumeUp = condition;
		specialMusicVolumeDown = !condition;
		specialMusicVolumeChangeSpeed = speed;
		specialMusicVolumeIndex = volumeIndex;
	}

	/// <summary>
	/// Guarded because audioSources is assigned only in Start.
	/// </summary>
	public void EnableMusicAudioSources(bool condition)
	{
		if(audioSources != null)
		{
		audioSources[2].enabled = condition;
		audioSources[3].enabled = condition;
		}
	}

	/// <summary>
	/// Stops and zeroes source 2 only when it is playing.
	/// </summary>
	public static void StopMusic ()
	{
		if (audioSources [2].isPlaying)
		{
			audioSources [2].Stop ();
			audioSources [2].volume = 0;
			playingMusic = false;
		}
	}

	public static void PauseMusic()
	{
		audioSources [2].Pause ();
		playingMusic = false;

	}

	/// <summary>
	/// Plays game music at the mixer volume, or at 0 so a fade can raise it.
	/// </summary>
	public static void PlayMusic (bool setVolumneToCero = false)
	{
		myClasses.Sound.PlayAudio(audioSources[2], setVolumneToCero? 0 : AudioMixer.staticMusicVolume[0]);
		playingMusic = true;
	}

	public static void PlayMusicDeaf()
	{
		myClasses.Sound.PlayAudio(audioSources[2], 0);
		playingMusic = true;
	}

	public static void PlaySpecialMusicDeaf()
	{
		myClasses.Sound.PlayAudio(audioSources[3], 0);
	}

	/// <summary>
	/// Records the position reported by gameplay; prologue segment 1 is stored as 0, and
	/// segmentsAchieved rises when the new overall index is higher, e.g. chapter 1 segment 3 gives
	/// 10+3 = 13.
	/// </summary>
	public void UpdateMenu (int chapter, int segment)
	{
		if (chapter == 0 && segment == 1)
		{
			segment = 0;
		}
		chapterNumber = chapter;
		segmentNumber = segment;
		segmentNumberInterpolation = segmentNumber;
		if (ActualSegmentIndex () > segmentsAchieved)
		{
			segmentsAchieved = ActualSegmentIndex ();
		}
	}

	/// <summary>
	/// Writes segment, chapter and achieved count only when one of them differs from the last saved
	/// values, then remembers the current ones.
	/// </summary>
	public void SaveProgress()
	{
		bool saveNeeded = false;
		if (lastSavedSegmentNumber != segmentNumber)
		{
			saveNeeded = true;
		}
		if (lastSavedChapterNumber != chapterNumber)
		{
			saveNeeded = true;
		}
		if (lastSavedSegmentsAchieved != segmentsAchieved)
		{
			saveNeeded = true;
		}

		if(saveNeeded)
		{
			SaveGameWrapper.getInstance().SetInt("segment", segmentNumber);
			SaveGameWrapper.getInstance().SetInt("chapter", chapterNumber);
			SaveGameWrapper.getInstance().SetInt("achievedSegments", segmentsAchieved);
			SaveGameWrapper.getInstance().SaveGameStorage();
		}
		lastSavedSegmentNumber = segmentNumber;
		lastSavedChapterNumber = chapterNumber;
		lastSavedSegmentsAchieved = segmentsAchieved;
	}

	/// <summary>
	/// Progress loads only when all three keys exist; otherwise everything resets to zero.
	/// Brightness and gamma keep their current values when not stored, and the scrambler icon
	/// defaults to on.
	/// </summary>
	private void LoadProgress ()
	{
		if (SaveGameWrapper.getInstance().HasKey("segment") && SaveGameWrapper.getInstance().HasKey("chapter") && SaveGameWrapper.getInstance().HasKey("achievedSegments"))
		{
			segmentNumber = SaveGameWrapper.getInstance().GetInt("segment");
			segmentNumberInterpolation = segmentNumber;
			lastSavedSegmentNumber = segmentNumber;
			chapterNumber = SaveGameWrapper.getInstance().GetInt("chapter");
			lastSavedChapterNumber = chapterNumber;
			segmentsAchieved = SaveGameWrapper.getInstance().GetInt("achievedSegments");
			lastSavedSegmentsAchieved = segmentsAchieved;
		}
		else
		{
			SetInitialChapterAndSegment ();
		}
		if(SaveGameWrapper.getInstance().HasKey("brightness"))
		{
			brightness = SaveGameWrapper.getInstance().GetFloat("brightness");
		}
		if(SaveGameWrapper.getInstance().HasKey("gamma"))
		{
			gamma = SaveGameWrapper.getInstance().GetFloat("gamma");
		}
		if(SaveGameWrapper.getInstance().HasKey("worldScramblerIcon"))
		{
			if(SaveGameWrapper.getInstance().GetInt("worldScramblerIcon") == 0)
			{
				WorldScramblerIcon = false;
			}
			else
			{
				WorldScramblerIcon = true;
			}
		}
		else
		{
			WorldScramblerIcon = true;
		}
	}

	/// <summary>
	/// Loads the game music clip into source 2 only when a different clip is there; playback then
	/// starts silently for a fade in.
	/// </summary>
	public static void LoadMainMusicAudio(bool play)
	{
		if(audioSources[2].clip != AudioMixer.staticGameMusic[0])
		{
			myClasses.Sound.LoadAudioClip(audioSources[2], AudioMixer.staticGameMusic[0]);
			if(play)
			{
				PlayMusicDeaf();
			}
		}
	}

	/// <summary>
	/// Sets clip, volume and loop on source 3 without starting it; PlaySpecialMusic starts it.
	/// </summary>
	public static void LoadSpecialMusicAudio(AudioClip myAudioClip, float myVolume, bool loop)
	{
		if (audioSources[3].clip != myAudioClip)
		{
			audioSources[3].clip = myAudioClip;
		}

		if (audioSources[3].volume != myVolume)
		{
			audioSources[3].volume = myVolume;
		}

		audioSources[3].loop = loop;
	}

	public static void PlaySpecialMusic()
	{
		audioSources[3].Play();
	}

	public static AudioClip MusicAudioClip()
	{
		return audioSources[2].clip;
	}

	public static float MusicPlayTime()
	{
		return audioSources[2].time;
	}

	public static float MusicVolume()
	{
		return audioSources[2].volume;
	}

	/// <summary>
	/// True when source 2 holds the given clip, whether or not it is playing.
	/// </summary>
	public static bool MusicIsPlaying(AudioClip myAudioClip)
	{
		if (audioSources[2].clip == myAudioClip)
		{
		    return true;
		}
		else
		{
			return false;
		}
	}

	public static bool SpecialMusicIsPlaying()
	{
		return audioSources[3].isPlaying;
	}

	public static void StopSpecialMusic()
	{
		audioSources[3].Stop();
	}

	/// <summary>
	/// Replaces game music slot 0 in the mixer and on source 2, so later fades and
	/// LoadMainMusicAudio use the new clip and volume.
	/// </summary>
	public static void PassNewMusicClip(AudioClip newAudioClip, float volume)
	{
		AudioMixer.staticGameMusic[0] = newAudioClip;
		AudioMixer.staticMusicVolume[0] = volume;
		audioSources[2].clip = newAudioClip;
		audioSources[2].volume = volume;
	}

	public void MenuAsGameMenu ()
	{
		menuType = MenuType.GAME_MENU;
	}

	public void MenuAsMainMenu ()
	{
		menuType = MenuType.MAIN_MENU;
	}

	private void SubMenuAsNone ()
	{
		subMenuType = SubMenuType.NONE;
	}

	private void SubMenuAsScrapbook ()
	{
		subMenuType = SubMenuType.SCRAPBOOK;
	}

	/// <summary>
	/// Builds the sorted word list for the stats screen: keys of the stored FoundWords dictionary
	/// are reduced by Lexicon.ABCOnly and kept only if the lexicon contains them, and the array
	/// shrinks to the kept count, e.g. 10 stored with 7 known gives 7.
	/// </summary>
	private void SubMenuAsStats()
	{
		subMenuType = SubMenuType.STATS;

		Dictionary<string, bool> foundWordsdictionary = SaveGameWrapper.getInstance().GetDictionary("FoundWords");

		mFoundWords = new string[foundWordsdictionary.Count];

		int count = 0;
		foreach(KeyValuePair<string, bool> pair in foundWordsdictionary)
		{
			if(mLexicon.Contains(Lexicon.ABCOnly(pair.Key)))
			{
				mFoundWords[count] = Lexicon.ABCOnly(pair.Key);
				count++;
			}
		}
		if(foundWordsdictionary.Count != count)
		{
			Array.Resize(ref mFoundWords, count);
		}

		Array.Sort(mFoundWords);
	}

	private void SubMenuAsControls ()
	{
		subMenuType = SubMenuType.CONTROLS;
	}

	private void SubMenuAsBrightness ()
	{
		subMenuType = SubMenuType.BRIGHTNESS;
	}

    /// <summary>
    /// The pause menu offers controls, brightness and scrambler; the title adds credits and
    /// graphics, plus reset progress once a segment is achieved. The list is built before
    /// subMenuType changes.
    /// </summary>
    private void SubMenuAsSettings ()
	{
		if (MenuIsGameMenu ())
		{
			menuPointsCount = 3;
			DefineUsedMenuPoints (MenuPointIndex.CONTROLS,
				MenuPointIndex.BRIGHTNESS,
				MenuPointIndex.WORLDSCRAMBLER_ON_OFF,
				MenuPointIndex.NOTHING,
				MenuPointIndex.NOTHING,
				MenuPointIndex.NOTHING);
		}
		else
		{
			menuPointsCount = 6;
			if (segmentsAchieved == 0)
			{
				menuPointsCount = 5;
				DefineUsedMenuPoints (MenuPointIndex.CONTROLS,
					MenuPointIndex.BRIGHTNESS,
					MenuPointIndex.CREDITS,
					MenuPointIndex.GRAPHICS_SETTINGS,
					MenuPointIndex.WORLDSCRAMBLER_ON_OFF,
					MenuPointIndex.NOTHING);
			}
			else
			{
				DefineUsedMenuPoints (MenuPointIndex.CONTROLS,
					MenuPointIndex.BRIGHTNESS,
					MenuPointIndex.CREDITS,
					MenuPointIndex.RESETPROGRESS,
					MenuPointIndex.GRAPHICS_SETTINGS,
					MenuPointIndex.WORLDSCRAMBLER_ON_OFF);
			}
		}
		subMenuType = SubMenuType.SETTINGS;
	}

	/// <summary>
	/// Refreshes the found-quote counts of the four chapters shown by DrawChapterHeader.
	/// </summary>
	private void SubMenuAsChapterSelection ()
	{
		subMenuType = SubMenuType.CHAPTER_SELECTION;
		for(int i = 0; i < 4; i++)
		{
			mQuoatesFoundPerChapter[i] = QuotationManager.GetNumberOfQuotationsFoundForChapter(i);
		}
	}

	private void SubMenuAsCredits ()
	{
		subMenuType = SubMenuType.CREDITS;
	}

	private void SubMenuAsHint()
	{
		subMenuType = SubMenuType.HINT;
	}

	private void SubMenuAsResetAllProgress()
	{
		subMenuType = SubMenuType.RESET_ALL_PROGRESS;
	}

	private bool SubMenuIsResetAllProgress()
	{
		return subMenuType == SubMenuType.RESET_ALL_PROGRESS;
	}

	private bool SubMenuIsStats()
	{
		return subMenuType == SubMenuType.STATS;
	}

	private bool SubMenuIsScrapbook()
	{
		return subMenuType == SubMenuType.SCRAPBOOK;
	}

	private bool MenuIsMainMenu ()
	{
		return menuType == MenuType.MAIN_MENU;
	}

	/// <summary>
	/// Before a chapter starts the menu never counts as the pause menu, whatever menuType says.
	/// </summary>
	private bool MenuIsGameMenu ()
	{
		if (!gameStarted)
		{
			return false;
		}
		return menuType == MenuType.GAME_MENU;
	}

	private bool SubMenuIsNone ()
	{
		return subMenuType == SubMenuType.NONE;
	}

	private bool SubMenuIsControls ()
	{
		return subMenuType == SubMenuType.CONTROLS;
	}

	private bool SubMenuIsSettings ()
	{
		return subMenuType == SubMenuType.SETTINGS;
	}

    private bool SubMenuIsBrightness()
    {
        return subMenuType == SubMenuType.BRIGHTNESS;
    }

	private bool SubMenuIsChapterSelection ()
	{
		return subMenuType == SubMenuType.CHAPTER_SELECTION;
	}

	private bool SubMenuIsCredits ()
	{
		return subMenuType == SubMenuType.CREDITS;
	}

	private bool SubMenuIsHint()
	{
		return subMenuType == SubMenuType.HINT;
	}

	/// <summary>
	/// Returns isDemoMenu.
	/// </summary>
	private bool MenuIsDemoMenu ()
	{
		bool isDemoActive = true;
		return isDemoMenu == isDemoActive;
	}

	/// <summary>
	/// Segments over all chapters: 9+10+16+13 = 48 in the full game, 10 in the demo.
	/// </summary>
	private int TotalSegmentCount ()
	{
		int count = 0;
		for (int i = 0; i < chapterSegmentMaxIndex.Length; i++)
		{
			count+=chapterSegmentMaxIndex[i] + 1;
		}
		return count;
	}

	/// <summary>
	/// Segments in the chapters before actualChapter, e.g. chapter 2 gives 9+10 = 19; chapter 0 and
	/// values above 3 give 0.
	/// </summary>
	private int SegmentInChapterCount (int actualChapter)
	{
		int count = 0;
		switch (actualChapter)
		{
		case 1:
			count = chapterSegmentMaxIndex [0] + 1;
			break;
		case 2:
			count = chapterSegmentMaxIndex [0] + chapterSegmentMaxIndex [1] + 2;
			break;
		case 3:
			count = chapterSegmentMaxIndex [0] + chapterSegmentMaxIndex [1] + chapterSegmentMaxIndex [2] + 3;
			break;
		}
		return count;
	}

	/// <summary>
	/// Overall index of the current segment, e.g. chapter 2 segment 3 gives 22.
	/// </summary>
	public int ActualSegmentIndex ()
	{
		return SegmentInChapterCount (chapterNumber) + segmentNumber;
	}

	/// <summary>
	/// Sends the overall index to the segment cuts preview; index 1, prologue segment 1, is shown
	/// as 0.
	/// </summary>
	public void PassSegmentSelectionIndexToSegmentCuts ()
	{
		if (menuSegmentCuts)
		{
			menuSegmentCuts.achievedSegmentsIndex = SegmentInChapterCount (chapterNumber) + segmentNumber;
			if (menuSegmentCuts.achievedSegmentsIndex == 1)
			{
				menuSegmentCuts.achievedSegmentsIndex = 0;
			}
		}
	}

	/// <summary>
	/// Deactivates obj, recurses into its children and destroys it immediately, with asset
	/// destruction allowed.
	/// </summary>
	private void DestroyRecursive (GameObject obj)
	{
		obj.SetActive(false);
		for (int i = 0; i < obj.transform.childCount; i++)
		{
			Transform child = obj.transform.GetChild (i);
			DestroyRecursive (child.gameObject);
		}
		DestroyImmediate (obj, true);
	}

	/// <summary>
	/// Freezes the outgoing scene: disables audio sources not tagged "menu" and animators not
	/// tagged "loading_lie", then deactivates the hero.
	/// </summary>
	private void DisableActiveObjectsInActualScene ()
	{
		AudioSource[] audioSources = FindObjectsOfType<AudioSource> ();
		foreach (AudioSource source in audioSources)
		{
			if (!source.gameObject.tag.Equals ("menu"))
			{
				source.enabled = false;
			}
		}
		Animator[] animators = FindObjectsOfType<Animator> ();
		foreach (Animator animator in animators)
		{
			if (!animator.gameObject.tag.Equals ("loading_lie"))
			{
				animator.enabled = false;
			}
		}

		if (World.hero)
		{
			// If the hero carries an enabled AudioListener, a new object with a listener is
			// created before the hero is deactivated.
			if (World.hero.GetComponent<AudioListener> () && World.hero.GetComponent<AudioListener> ().enabled)
			{
				GameObject tempObject = new GameObject ();
				tempObject.AddComponent<AudioListener> ();
			}
			World.hero.SetActive (false);
		}
	}

	/// <summary>
	/// Opening is refused while the action key is held or menuNotAllowed is set. Start opens; Esc
	/// opens unless the scrambler or a display is in use, and opens even then while the scrambler
	/// tutorial text has not been shown or the tutorial word is being checked.
	/// </summary>
	private bool PlayerRequestedMenuActivation ()
	{
		if (MyInput.MenuActionKeyPressed () || menuNotAllowed)
		{
			return false;
		}
		if (MyInput.StartButtonDown ())
		{
			return true;
		}
		if (MyInput.EscKeyDown () && !WordCraft.usingScrambler && !HeroController.heroIsUsingDisplay)
		{
			return true;
		}
		return MyInput.EscKeyDown () && (!wordScramblerTutButtonTextShownDone || WordScrambler.checkingTutorialWord);
	}

	/// <summary>
	/// Action pressed this frame without the activation key held.
	/// </summary>
	private bool PlayerRequestedMenuDeactivation ()
	{
		if (MyInput.MenuActionKeyDown () && !MyInput.MenuActivationKeyPressed ())
		{
			return true;
		}
		return false;
	}

	private void SkipLogosDeBug (ref float timeBetweenLogos, ref float seconds)
	{
		timeBetweenLogos = 0f;
		seconds = 0f;
	}

	/// <summary>
	/// Creates the two startup logo flags once; later calls keep their state.
	/// </summary>
	public void InitializeDrawLogosBools ()
	{
		if(drawLogos == null)
		{
			drawLogos = new bool[]
			{
				true,
				true,
			};
		}
	}

	/// <summary>
	/// Activates the logo object of the first flag still set; if that slot is empty nothing is
	/// activated.
	/// </summary>
	void DrawLogos ()
	{
		for (int i = 0; i < mLogos.Length; i++)
		{
			if (drawLogos [i])
			{
				if (mLogos.Length <= i || mLogos[i] == null)
				{
					return;
				}

				mLogos[i].SetActive (true);
				break;
			}
		}
	}

	/// <summary>
	/// True once DrawLogosFor clears the last startup logo's flag.
	/// </summary>
	public bool BothLogosDrawnAtStart()
	{
		return !drawLogos[drawLogos.Length-1];
	}

	/// <summary>
	/// Progress through the secret input sequence, from 0 to 10.
	/// </summary>
	int mKonamiCodeStage = 0;

	/// <summary>
	/// Advances one stage per matching input: vertical +1 twice, -1 twice, left, right, left,
	/// right, back, then action. At stage 10 every segment is unlocked unless already so. Any other
	/// key or direction resets to 0; a matching input is tested first, so it does not reset.
	/// </summary>
	void CheckKonamiCode()
	{
		if((mKonamiCodeStage == 0 || mKonamiCodeStage == 1) && MyInput.VerticalAxeDown(1, 0.7f))
		{
			mKonamiCodeStage++;
		}
		else if((mKonamiCodeStage == 2 || mKonamiCodeStage == 3) && MyInput.VerticalAxeDown(-1, 0.7f))
		{
			mKonamiCodeStage++;
		}
		else if((mKonamiCodeStage == 4 || mKonamiCodeStage == 6) && MyInput.HorizontalAxeDown("left", 0.7f))
		{
			mKonamiCodeStage++;
		}
		else if((mKonamiCodeStage == 5 || mKonamiCodeStage == 7) && MyInput.HorizontalAxeDown("right", 0.7f))
		{
			mKonamiCodeStage++;
		}
		else if (mKonamiCodeStage == 8 && MyInput.MenuBackKeyDown())
		{
			mKonamiCodeStage++;
		}
		else if (mKonamiCodeStage == 9 && MyInput.MenuActionKeyPressed())
		{
			mKonamiCodeStage++;
		}
		else if (mKonamiCodeStage == 10 && segmentsAchieved != TotalSegmentCount())
		{
			KonamiEasterEgg();
		}
		else if(Input.anyKeyDown ||
			MyInput.HorizontalAxeDown("right", 0.7f) ||
			MyInput.HorizontalAxeDown("left", 0.7f) ||
			MyInput.VerticalAxeDown(-1, 0.7f) ||
			MyInput.VerticalAxeDown(1, 0.7f) )
		{
			mKonamiCodeStage = 0;
		}
	}

	/// <summary>
	/// Unlocks every segment and saves.
	/// </summary>
	void KonamiEasterEgg()
	{
		segmentsAchieved = TotalSegmentCount();
		SaveProgress();
	}

	/// <summary>
	/// Waits for the frame end, then caches the hint system, the camera tagged gamePad_camera and
	/// its original depth and size; ShowHint and HideHint need these.
	/// </summary>
	public IEnumerator GetHintSystemvalues()
	{
		yield return new WaitForEndOfFrame();
		myHintSystem = HintSystem.Instance;

		hintSystemCamera = GameObject.FindGameObjectWithTag("gamePad_camera").GetComponent<Camera>();
		hintSystemCameraDepth = hintSystemCamera.depth;
		hintSystemCameraSize = hintSystemCamera.orthographicSize;
		hintSystemMenuWiiUCameraDepth = 10;
		hintSystemMenuWiiUCameraSize = 9;
	}

	/// <summary>
	/// Shows the hint screen on the hint camera at depth 10 and size 9, remembering whether the
	/// camera was enabled.
	/// </summary>
	void ShowHint()
	{
		SubMenuAsHint();
		myHintSystem.DisableAnimators();
		myHintSystem.ShowWordsOfWisdom(1f);
		hintSystemCameraWasEnabled = hintSystemCamera.enabled;
		if(!hintSystemCamera.enabled)
		{
			hintSystemCamera.enabled = true;
		}
		hintSystemCamera.depth = hintSystemMenuWiiUCameraDepth;
		hintSystemCamera.orthographicSize = hintSystemMenuWiiUCameraSize;
        if (myHintSystem.HeroIsInHintArea())
        {
            myHintSystem.SwitchHintPhases(false);
        }
        else
        {
            myHintSystem.SetWordsOfWisdom("No Hint Available");
        }
	}

	/// <summary>
	/// Restores size and enabled state; depth ends at -2 after the restore.
	/// </summary>
	void HideHint()
	{
		hintSystemCamera.depth = hintSystemCameraDepth;
		hintSystemCamera.orthographicSize = hintSystemCameraSize;
		hintSystemCamera.enabled = hintSystemCameraWasEnabled;
		hintSystemCamera.depth = -2;
		myHintSystem.HintPhaseAsAskForHint();
		myHintSystem.ShowWordsOfWisdom(0f);
	}

	public void ResetCurrentChapterAfterGameEnded()
	{
		chapterNumber = 0;
        segmentNumber = 0;
        segmentNumberInterpolation = segmentNumber;
	}

	/// <summary>
	/// With tutorial segment 5: reached from prologue segment 5 on, passed from 6 on, and both in
	/// any later chapter.
	/// </summary>
	public static bool ScrambleTutSegmentReached()
	{
		return (chapterNumber == 0 && segmentNumber > (wSTutorialSegmentNumber - 1)) || (chapterNumber > 0);
	}

	public static bool InScrambleTutSegment()
	{
		return (chapterNumber == 0 && segmentNumber == wSTutorialSegmentNumber);
	}

	public static bool ScrambleTutSegmentPassed()
	{
		return (chapterNumber == 0 && segmentNumber > wSTutorialSegmentNumber) || (chapterNumber > 0);
	}

	/// <summary>
	/// Chapter 2, segment 12 only.
	/// </summary>
	public static bool InSolidSegment()
	{
		bool inSolidSegment = false;
		if( chapterNumber == 2 && segmentNumber == 12)
		{
			inSolidSegment = true;
		}

		return inSolidSegment;
	}

	/// <summary>
	/// Resets only stats unless cloud storage is available, a save exists and this is not the demo.
	/// </summary>
	private void CheckToResetStats()
	{
		if(SaveGameWrapper.getInstance().IsCloudStorageAvailable() && SaveGameWrapper.getInstance().HasKey("achievedSegments") && 
			!MenuIsDemoMenu())
		{
			return;
		}
		AchievementWrapper.getInstance().ResetOnlyStats();
	}

	public bool mDrawPressAnyKey = false;

	private Color mDarkGreyColor;
	private Color mAnyKeyColor;

	/// <summary>
	/// Pulses the prompt color while it is shown: PingPong over 0.8 s plus 0.2 gives a factor of
	/// 0.2..1.0 on grey 0.27, so each channel swings between 0.054 and 0.27.
	/// </summary>
	private IEnumerator FadeInAnyKey()
	{
		Color fadeTo = new Color(0.27f, 0.27f, 0.27f);
		while(mDrawPressAnyKey)
		{
			yield return new WaitForEndOfFrame();
			float value = Mathf.PingPong(Time.time, 0.8f) + 0.2f;
			mAnyKeyColor.r = fadeTo.r * value;
			mAnyKeyColor.g = fadeTo.g * value;
			mAnyKeyColor.b = fadeTo.b * value;
		}
	}


	/// <summary>
	/// Startup sequence after one second of black: logo 0 for 3 seconds, logo 1 for 10.5, or 0.5
	/// each when skipping logos, each followed by 0.1 s of black; the seconds argument is replaced
	/// per logo. Outside player builds the last logo waits for a key; after 3 seconds a
	/// press-any-key prompt pulses, and any key ends every logo but the first. A fresh save then
	/// opens the brightness screen first.
	/// </summary>
	IEnumerator DrawLogosFor(float seconds)
	{
		yield return new WaitForSeconds(1.0f);
		for (int i = 0; i < drawLogos.Length; i++)
		{
			float timeBetweenLogos = 0.1f;
			drawNothing = false;
			if(i == 0)
			{
				seconds = 3f;
			}
			else if(i == 1)
			{
				seconds = 10.5f;
			}

			if(DeveloperCfg.ShouldSkipLogos())
			{
				seconds = 0.5f;
			}


			float timeRealtime = Time.realtimeSinceStartup;
			while(timeRealtime + seconds > Time.realtimeSinceStartup || (i==(drawLogos.Length-1) && !DeveloperCfg.mPlayerbuild))
			{
				if(Time.realtimeSinceStartup - timeRealtime > 3.0f && !mDrawPressAnyKey)
				{
					mDrawPressAnyKey = true;
					StartCoroutine(FadeInAnyKey());
				}
				if(Input.anyKey && i!=0)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}
			mDrawPressAnyKey = false;
			drawNothing = true;

			if(mLogos[i] != null)
			{
				mLogos[i].SetActive(false);
			}

			if(i == 0)
			{
				PlayMenuAudio();
			}
			yield return new WaitForSeconds(timeBetweenLogos);
			drawLogos [i] = false;
			if(i == (drawLogos.Length-1))
			{
				drawLogos [i] = false;
				drawMenuPoints = true;
				if(segmentsAchieved == 0 && !SaveGameWrapper.getInstance().HasKey("achievedSegments"))
				{
					mFirstStartup = true;
					CheckToResetStats();
					SubMenuAsBrightness();
				}
			}
		}
	}

	/// <summary>
	/// Flushes storage when the application quits.
	/// </summary>
	void OnApplicationQuit()
	{
		SaveGameWrapper.getInstance().SaveGameStorage();
	}

	/// <summary>
	/// Slots for the two animated startup logos, activated by DrawLogos and hidden by DrawLogosFor.
	/// </summary>
	public void SetAnimatedBravoLixLogo(GameObject _logo)
	{
		mLogos[0] = _logo;
	}

	public void SetAnimatedTypomanLogo(GameObject _logo)
	{
		mLogos[1] = _logo;
	}

	public Texture2D[] mHeadlineChapters;
	public Texture2D mHeadlineControles;
	public Texture2D mHeadlineScrapbook;
	public Texture2D mHeadlineStats;
	public Texture2D mHeadlineBrightness;
	public Texture2D mTextBrightness;

	public Texture2D mScrapbookPageborder;
	public Texture2D mPageborderHorizontal;

	public Texture2D mCreditsTex;

	public Rect mCreditsRect;
	public Texture2D mResetAllProgressQuestion;

	public GameObject mScrollView;

	/// <summary>
	/// Quotation indices per scrapbook page, filled by CalculateQuotationPages.
	/// </summary>
	public List<List<int> >mQuotationPages;
	private Rect mScrabBookRect;
	private Rect mScrabBookFristPageRect;
	private Rect mScrabBookSecondPageRect;
	private Rect mScrabBookRectMiddle;
	private Rect mHeadlineScrapbookRect;
	private Rect mScrabBookBorderRect;

	private Rect mHeadlineStatsRect;

	private Rect mHeadlineControlesRect;

	private Rect mHeadlineBrightnessRect;
	private Rect mTextBrightnessRect;
	private Rect mResetAllProgressQuestionRect;
	public Texture2D[] mQuoteSymboleTex;
	/// <summary>
	/// Set on first startup so the brightness screen must be confirmed before the top level is
	/// reached.
	/// </summary>
	bool mFirstStartup = false;
	/// <summary>
	/// Set when a screen changes; Update skips its next pass.
	/// </summary>
	bool mSkipUpdate = false;

	string[] mFoundWords;

	private int mNumberOfCraftedWords;
	private long mNumberOfCraftedWordsGlobalMax;

	public Font mStandardFont;

	public GameObject[] mLogos;
	public int mLogoIndex;

	int[] mQuoatesFoundPerChapter;

	/// <summary>
	/// Selection restored when returning to each level; reset to 0 when the menu opens or closes.
	/// </summary>
	private int mLastSelectedMainMenu;
	private int mLastSelectedSettings;

	private bool mSetNumberOfCraftedWordsOnce = false;
}
