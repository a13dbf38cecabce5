/*
 * Checks the MyInput mapping one frame at a time. A J07Probe in the scene records which queries
 * answer true in each Update. Frame sets the held keys, runs one engine frame and returns that
 * record. The tests cover the keyboard, two pad layouts, stick thresholds and WiiU. One test also
 * wires an InputImageSwitcher to see its prompts swap between keyboard and pad art.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Records, inside its own Update (after MyInput's), which MyInput queries answer true this frame.</summary>
public class J07Probe : MonoBehaviour
{
	/// <summary>
	/// Each pair holds a display name and its query. The array order fixes the order of the names
	/// in answers, and the tests compare that as an exact string.
	/// </summary>
	static readonly Tuple<string, Func<bool>>[] queries =
	{
		Tuple.Create("MenuActionKeyDown", (Func<bool>)MyInput.MenuActionKeyDown),
		Tuple.Create("MenuActionKeyPressed", (Func<bool>)MyInput.MenuActionKeyPressed),
		Tuple.Create("JumpKeyDown", (Func<bool>)MyInput.JumpKeyDown),
		Tuple.Create("MenuBackKeyDown", (Func<bool>)MyInput.MenuBackKeyDown),
		Tuple.Create("ScrambleActivationDown", (Func<bool>)MyInput.ScrambleActivationDown),
		Tuple.Create("MenuActivationKeyDown", (Func<bool>)MyInput.MenuActivationKeyDown),
		Tuple.Create("DiferentialRightKeyDown", (Func<bool>)MyInput.DiferentialRightKeyDown),
		Tuple.Create("DiferentialLeftKeyDown", (Func<bool>)MyInput.DiferentialLeftKeyDown),
		Tuple.Create("IsKeyboardInUse", (Func<bool>)MyInput.IsKeyboardInUse),
	};

	public string answers;

	void Update()
	{
		// Only true queries are joined, with single spaces, so a frame where none fires gives "".
		answers = string.Join(" ", queries.Where(q => q.Item2()).Select(q => q.Item1));
	}
}

public class J07InputTests
{
	J07Probe probe;

	/// <summary>
	/// The optional action runs inside the same Build callback, after the common scene and the
	/// probe exist. That lets a test add objects or change the platform before the first frame.
	/// </summary>
	void StartScene(Action more = null)
	{
		Play.NewStart();
		Engine.Build(() =>
		{
			Scenes.Common();
			probe = new GameObject("probe").AddComponent<J07Probe>();
			more?.Invoke();
		});
	}

	/// <summary>
	/// The keys given are what is held for this frame; calling with none releases everything.
	/// </summary>
	string Frame(params KeyCode[] keys)
	{
		Input.SetKeys(keys);
		Engine.RunFrame();
		return probe.answers;
	}

	[Fact]
	public void J07_KeysAndPadsGiveTheMappedAnswersAndSwitchThePrompts()
	{
		Sprite keySprite = new Sprite("key"), padSprite = new Sprite("pad");
		SpriteRenderer prompt = null;
		GameObject keyHint = null, padHint = null, padHint2 = null;
		StartScene(() =>
		{
			keyHint = new GameObject("key hint");
			padHint = new GameObject("pad hint");
			padHint2 = new GameObject("pad hint 2");
			prompt = new GameObject("prompt").AddComponent<SpriteRenderer>();
			InputImageSwitcher switcher = prompt.gameObject.AddComponent<InputImageSwitcher>();
			switcher.spriteRenderers = new[] { prompt };
			switcher.canvasImages = new UnityEngine.UI.Image[0];
			switcher.keyboardSprites = new[] { keySprite };
			switcher.joyStickSprites = new[] { padSprite };
			switcher.enabledKeyboardObjects = new[] { keyHint };
			switcher.enabledJoystickObjects = new[] { padHint, padHint2 };
		});

		// On the first frame Return gives the Down queries. Held into the next frame, only
		// MenuActionKeyPressed and the keyboard flag remain.
		Assert.Equal("MenuActionKeyDown MenuActionKeyPressed ScrambleActivationDown IsKeyboardInUse", Frame(KeyCode.Return));
		Assert.Equal("MenuActionKeyPressed IsKeyboardInUse", Frame(KeyCode.Return));
		Assert.Same(keySprite, prompt.sprite);
		Assert.True(keyHint.activeSelf && !padHint.activeSelf && !padHint2.activeSelf);

		Input.SetJoystickNames("Wireless Controller");
		Frame();
		// For "Wireless Controller", button 1 confirms and jumps, 2 goes back, 3 scrambles and 9
		// opens the menu. The switcher now shows the pad sprite and both pad hints.
		Assert.Equal("MenuActionKeyDown MenuActionKeyPressed JumpKeyDown", Frame(KeyCode.JoystickButton1));
		Assert.Same(padSprite, prompt.sprite);
		Assert.True(!keyHint.activeSelf && padHint.activeSelf && padHint2.activeSelf);
		Assert.Equal("MenuBackKeyDown", Frame(KeyCode.JoystickButton2));
		Assert.Equal("ScrambleActivationDown", Frame(KeyCode.JoystickButton3));
		Assert.Equal("MenuActivationKeyDown", Frame(KeyCode.JoystickButton9));
		// A stick at 0.8 reports right once, and reports nothing while it is held there. It has to
		// drop back (to 0.5 here) before a second push to 0.8 counts again.
		Input.SetAxis("PS4_HORIZONTAL", 0.8f);
		Assert.Equal("DiferentialRightKeyDown", Frame());
		Assert.Equal("", Frame());
		Input.SetAxis("PS4_HORIZONTAL", 0.5f);
		Frame();
		Input.SetAxis("PS4_HORIZONTAL", 0.8f);
		Assert.Equal("DiferentialRightKeyDown", Frame());
		Input.SetAxis("PS4_HORIZONTAL", 0f);
		// A reports left and brings back IsKeyboardInUse, so the prompts return to the keyboard
		// set.
		Assert.Equal("DiferentialLeftKeyDown IsKeyboardInUse", Frame(KeyCode.A));
		Assert.Same(keySprite, prompt.sprite);
		Assert.True(keyHint.activeSelf && !padHint.activeSelf && !padHint2.activeSelf);

		// Another pad on Linux: button 0 confirms and jumps, 1 goes back, 3 scrambles, 7 opens the menu, stick on "Horizontal".
		Input.SetJoystickNames("Generic USB Pad");
		Frame();
		Assert.Equal("MenuActionKeyDown MenuActionKeyPressed JumpKeyDown", Frame(KeyCode.JoystickButton0));
		Assert.Equal("MenuBackKeyDown", Frame(KeyCode.JoystickButton1));
		Assert.Equal("ScrambleActivationDown", Frame(KeyCode.JoystickButton3));
		Assert.Equal("MenuActivationKeyDown", Frame(KeyCode.JoystickButton7));
		Input.SetAxis("Horizontal", 0.8f);
		Assert.Equal("DiferentialRightKeyDown", Frame());
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void J07_PadIsPickedByItsAsciiName()
	{
		StartScene();
		// The name with non-ASCII characters is passed over, and the pad at index 1 is logged as
		// connected and mapped.
		Input.SetJoystickNames("Ünïcode pad", "Logitech Cordless RumblePad 2");
		Frame();

		Assert.Contains("Connected controller: Logitech Cordless RumblePad 2 index: 1", Engine.Log);
		Assert.Equal("MenuActionKeyDown MenuActionKeyPressed JumpKeyDown", Frame(KeyCode.JoystickButton1));
		Assert.Equal("MenuBackKeyDown", Frame(KeyCode.JoystickButton2));

		// a second pad does not take over; the grab button (7) is released once
		Input.SetJoystickNames("Logitech Cordless RumblePad 2", "Wireless Controller");
		// The second name appears while the first pad is still listed. Across three frames no
		// second "Connected controller" line is logged. Two frames after button 7 is released,
		// ActionKeyUp is false.
		Frame(KeyCode.JoystickButton7);
		Frame();
		Frame();
		Assert.Single(Engine.Log, l => l.StartsWith("Connected controller"));
		Assert.False(MyInput.ActionKeyUp());
	}

	[Fact]
	public void J07_StickCountsOnceWhenItCrosses07()
	{
		StartScene();
		Input.SetAxis("Horizontal", 0.7f);
		// 0.7 itself does not count and 0.71 does, so the threshold is strictly above 0.7.
		Assert.Equal("IsKeyboardInUse", Frame());
		Input.SetAxis("Horizontal", 0.71f);
		Assert.Equal("DiferentialRightKeyDown", Frame());
		Assert.Equal("", Frame());
		Input.SetAxis("Horizontal", 0.5f);
		Assert.Equal("", Frame());
		// Returning to 0.5 re-arms the stick, so -0.71 reports left on the very next frame.
		Input.SetAxis("Horizontal", -0.71f);
		Assert.Equal("DiferentialLeftKeyDown", Frame());
	}

	[Fact]
	public void J07_KeyboardFlagFollowsTheLastDevice()
	{
		StartScene();
		Input.SetAxis("Action", -1f);
		Assert.Equal("", Frame());
		Assert.Equal("IsKeyboardInUse", Frame(KeyCode.Space));
		Input.SetAxis("Action", 0f);
		Input.SetAxis("Horizontal", 0f);
		Frame(KeyCode.D);
		Input.SetAxis("Horizontal", 0.8f);
		// D is held from the previous frame while the stick rises to 0.8. No right step is
		// reported, and the keyboard flag stays set.
		Assert.Equal("IsKeyboardInUse", Frame(KeyCode.D));
	}

	[Fact]
	public void J07_WiiUReadsTheGamePadButtons()
	{
		StartScene(() => Engine.Platform = RuntimePlatform.WiiU);
		// On WiiU, Return fires no menu query. Button 0 confirms, and button 1 both jumps and goes
		// back.
		Assert.Equal("IsKeyboardInUse", Frame(KeyCode.Return));
		Assert.Equal("MenuActionKeyDown MenuActionKeyPressed", Frame(KeyCode.JoystickButton0));
		Assert.Equal("MenuActionKeyPressed", Frame(KeyCode.JoystickButton0));
		Assert.Equal("JumpKeyDown MenuBackKeyDown", Frame(KeyCode.JoystickButton1));
		Assert.Equal("MenuActivationKeyDown", Frame(KeyCode.JoystickButton9));
	}
}
