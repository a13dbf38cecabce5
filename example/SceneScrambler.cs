using UnityEngine;

public static partial class Scenes
{
	/// <summary>The word scrambler of a level: the scramble camera under the main camera (its white background, Touch,
	/// sounds 0-7, WordScrambler), the ws camera the copies gather above, the ws canvas with its arrows and alert,
	/// the "X" button and the two instruction buttons.</summary>
	public static void LevelScrambler(GameObject world)
	{
		GameObject main = GameObject.FindGameObjectWithTag("MainCamera");
		GameObject camera = Child(main, "scramble camera");
		Add<Camera>(camera, c => { c.orthographic = true; c.enabled = false; });
		Child(camera, "white background").AddComponent<SpriteRenderer>();
		camera.AddComponent<Touch>();
		camera.AddComponent<AudioSource>();
		Add<Audio>(camera, a =>
		{
			a.audioClips = new AudioClip[8];
			a.volumes = new float[8];
			for (int i = 0; i < 8; i++)
			{
				a.audioClips[i] = new AudioClip("scrambler " + i);
				a.volumes[i] = 1f;
			}
		});
		camera.AddComponent<WordScrambler>();
		Child(main, "ws camera").tag = "Ws_Camera";

		GameObject canvasRoot = new GameObject("ws canvas root");
		canvasRoot.tag = "Ws_Canvas";
		GameObject canvas = Child(canvasRoot, "ws canvas");
		ImageSwitcher(canvas);
		canvas.AddComponent<Animator>();
		canvas.AddComponent<SimpleAnimationEvents>();
		for (int i = 0; i < 6; i++)
			Child(canvas, i == 2 ? "tutorial text" : i == 5 ? "instruction buttons" : "canvas part " + i);
		for (int i = 0; i < 2; i++)
			InstructionButton(canvas.transform.GetChild(5).gameObject, i == 0 ? "button_instruction_a" : "button_instruction_b");
		GameObject arrows = Child(canvasRoot, "out of bounds arrows");
		for (int i = 0; i < 2; i++)
			Child(Child(arrows, i == 0 ? "left arrow" : "right arrow"), "arrow").AddComponent<Animator>();
		Child(canvasRoot, "scrambler full alert").AddComponent<Animator>();

		GameObject buttonX = new GameObject("button x");
		buttonX.tag = "button_x";
		GameObject button = Child(buttonX, "button");
		button.AddComponent<Animator>();
		ImageSwitcher(button);
	}

	/// <summary>An InputImageSwitcher with nothing to switch.</summary>
	static InputImageSwitcher ImageSwitcher(GameObject go)
	{
		return Add<InputImageSwitcher>(go, s =>
		{
			s.spriteRenderers = new SpriteRenderer[0];
			s.canvasImages = new UnityEngine.UI.Image[0];
			s.joyStickSprites = s.keyboardSprites = new Sprite[0];
			s.enabledJoystickObjects = s.enabledKeyboardObjects = new GameObject[0];
		});
	}

	static void InstructionButton(GameObject parent, string tag)
	{
		GameObject go = Child(parent, tag);
		go.tag = tag;
		Child(go, "button").AddComponent<Animator>();
	}

	/// <summary>The scrambler's copies of the letters "Prefabs/Scramble_Letters/Scramble_a".."_z" (the display's letters
	/// too): root WsLetter, child 0 the Animator, then the letter sprite and the anchor a display plate hangs on.</summary>
	static void RegisterScramblerAssets()
	{
		for (char c = 'a'; c <= 'z'; c++)
		{
			char letter = c;
			Resources.Register("Prefabs/Scramble_Letters/Scramble_" + letter, Engine.BuildPrefab(() =>
			{
				GameObject go = new GameObject("Scramble_" + letter);
				GameObject animated = Child(go, "animated");
				animated.AddComponent<Animator>();
				GameObject sprite = Child(animated, "letter_sprite");
				Add<SpriteRenderer>(sprite, s => s.sprite = Resources.Load<Sprite>("Sprites/letterset/letter_" + letter));
				Child(sprite, "plate anchor");
				go.AddComponent<WsLetter>();
				return go;
			}));
		}
	}
}
