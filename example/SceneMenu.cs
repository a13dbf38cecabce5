using System;
using UnityEngine;

public static partial class Scenes
{
	static readonly string[] menuPointNames = Enum.GetNames(typeof(Menu.MenuPointIndex));

	/// <summary>Scene 0: the main menu, with its input object, a camera and the two animated logos; its Menu object
	/// stands in the scene until the persistent one comes back from a level.</summary>
	public static void MainMenu()
	{
		Common();
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioListener>();
		camera.AddComponent<MainMenuSceneManager>();
		if (GameObject.FindWithTag("menu") == null)
			MenuObject();
		new GameObject("BravoLix logo").AddComponent<AnimatedLogo>();
		Add<AnimatedLogo>(new GameObject("Typoman logo"), l => l.typoman = true);
	}

	/// <summary>Scene 6: the empty scene manager between the menu and a chapter.</summary>
	public static void EmptySceneManager()
	{
		Common();
		new GameObject("EmptySceneManager").AddComponent<EmptySceneManager>();
	}

	/// <summary>What every scene holds: the input object and the main camera.</summary>
	public static void Common()
	{
		GameObject input = new GameObject("MyInput");
		input.AddComponent<WiiUInputDetector>();
		input.AddComponent<MyInput>();
	}

	/// <summary>The persistent menu object tagged "menu": Menu, its four audio sources (menu music, menu sounds,
	/// game music, special music), PauseGame, the loading object, the segment cuts, and its blank textures.</summary>
	public static GameObject MenuObject()
	{
		GameObject go = new GameObject("Menu");
		go.tag = "menu";
		for (int i = 0; i < 4; i++)
			go.AddComponent<AudioSource>();
		go.AddComponent<PauseGame>();
		GameObject loading = Child(go, "loading");
		loading.SetActive(false);
		MenuSegmentCuts cuts = Add<MenuSegmentCuts>(Child(go, "segment cuts"), c => c.cuts = Texs("cut", 48, 1920, 1080));
		GameObject credits = Engine.BuildPrefab(CreditsTranslations);
		Add<Menu>(go, m =>
		{
			m.loadingObject = loading;
			m.menuSegmentCuts = cuts;
			m.creditsTranslationsPrefab = credits;
			m.contrastSpritesPrefab = Engine.BuildPrefab(() => new GameObject("contrast sprites"));
			m.logos = Texs("logo", 4, 1024, 512);
			m.allOtherLogos = Tex("all other logos");
			m.backGroundTexture = Tex("background", 1920, 1080);
			m.backgrounds = Texs("background", 3, 1920, 1080);
			m.menuPoints = Array.ConvertAll(menuPointNames, n => Tex(n));
			m.activeMenupoints = Array.ConvertAll(menuPointNames, n => Tex("[" + n + "]"));
			m.controls = Texs("controls", 2, 1920, 1080);
			m.controlsRect = new Rect[2];
			m.acceptButtons = Texs("accept", 2, 128, 128);
			m.backButtons = Texs("back", 2, 128, 128);
			m.sliderSprites = Texs("slider", 3, 512, 64);
			m.sliderSpritesVertical = Texs("slider vertical", 3, 64, 512);
			m.mBrightnessCompare = Texs("gamma compare", 2, 512, 512);
			m.mBrightnessShaderEffekt = new Material((Shader)null);
			m.mHeadlineBrightness = Tex("GAMMA");
			m.mTextBrightness = Tex("gamma text");
			m.mHeadlineChapters = Array.ConvertAll(new[] { "PROLOGUE", "CHAPTER 1", "CHAPTER 2", "CHAPTER 3" }, n => Tex(n));
			m.mHeadlineScrapbook = Tex("SCRAPBOOK");
			m.mHeadlineStats = Tex("STATS");
			m.mHeadlineControles = Tex("CONTROLS");
			m.mQuoteSymboleTex = Texs("quote symbol", 2, 64, 64);
			m.mScrapbookPageborder = Tex("page border", 1024, 32);
			m.mPageborderHorizontal = Tex("page border horizontal", 32, 1024);
			m.mCreditsTex = Tex("CREDITS", 1920, 4000);
			m.mResetAllProgressQuestion = Tex("RESET ALL PROGRESS?");
			m.mWorldScramblerOn = Texs("SCRAMBLER ICON ON", 2);
			m.mWorldScramblerOff = Texs("SCRAMBLER ICON OFF", 2);
			m.mGraphicsLow = Texs("GRAPHICS LOW", 2);
			m.mGraphicsMed = Texs("GRAPHICS MED", 2);
			m.mGraphicsHigh = Texs("GRAPHICS HIGH", 2);
			m.mStandardFont = new Font("standard");
			m.debugDot = Tex("dot", 4, 4);
		});
		return go;
	}

	static GameObject CreditsTranslations()
	{
		string[] roles = { "a game by", "executive producer", "written and directed by", "art director", "technical director",
			"project management", "game design", "programming", "environment artists", "character design", "technical artist",
			"level design", "animation", "visual effects", "assistant artist", "music & sound design", "music", "sound",
			"published by", "managing director", "executive producer", "pr & marketing", "sales and distribution", "development",
			"office administration", "special thanks to" };
		GameObject go = new GameObject("credits translations");
		for (int i = 0; i < roles.Length; i++)
			Add<TranslatableString>(Child(go, i + " " + roles[i]), t => t.Translation = roles[i].ToUpper());
		return go;
	}

	static void RegisterAssets()
	{
		for (char c = 'a'; c <= 'z'; c++)
			Resources.Register("Sprites/letterset/letter_" + c, new Sprite("letter_" + c));
		RegisterLevelAssets();
	}
}

/// <summary>Stands in for the main menu scene's two animated logos (blank): at its start each hands itself to the Menu
/// there, which switches it on while it shows it.</summary>
public class AnimatedLogo : MonoBehaviour
{
	public bool typoman;

	void Start()
	{
		if (typoman)
			Menu.Instance.SetAnimatedTypomanLogo(gameObject);
		else
			Menu.Instance.SetAnimatedBravoLixLogo(gameObject);
		gameObject.SetActive(false);
	}
}
