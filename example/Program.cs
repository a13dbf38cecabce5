using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>The start: registers the scenes, loads scene 0 and runs frames. Each line of standard input is one
/// frame's keys ("Return", "LeftArrow+Space"), held for a number of seconds if one follows ("RightArrow 1.5"),
/// or "wait N" for N seconds without keys; "pad NAME" plugs in a pad (no name: unplugged) and "axis NAME VALUE"
/// sets an axis, each for one frame without keys; LeftShift+Tab opens or closes the Steam overlay. STEAM=off starts
/// without the Steam client. After each line it prints what the screen shows and the log.</summary>
public static class Program
{
	static int logShown;
	static bool overlay;

	public static void Main()
	{
		Steamworks.SteamAPI.running = Environment.GetEnvironmentVariable("STEAM") != "off";
		Scenes.Register();
		Engine.LoadScene(0);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "EXIT")
			RunLine(line);
		Engine.Quit();
	}

	/// <summary>One line of input. While the Steam overlay is open it takes the keys: the game gets none but
	/// LeftShift+Tab, which closes it.</summary>
	public static void RunLine(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
			return;
		string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (parts[0] == "pad" || parts[0] == "axis")
		{
			if (parts[0] == "pad")
				Input.SetJoystickNames(line.Substring(3).Trim());
			else
				Input.SetAxis(parts[1], float.Parse(parts[2], CultureInfo.InvariantCulture));
			Engine.RunFrame();
		}
		else if (parts[0] == "wait")
		{
			Input.SetKeys();
			Engine.RunSeconds(parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 1f);
		}
		else
		{
			KeyCode[] keys = parts[0].Split('+').Select(k => Enum.Parse<KeyCode>(k, true)).ToArray();
			bool toggle = keys.Contains(KeyCode.LeftShift) && keys.Contains(KeyCode.Tab);
			if (toggle)
				Steamworks.SteamAPI.SetOverlayActive(overlay = !overlay);
			Input.SetKeys(overlay && !toggle ? new KeyCode[0] : keys);
			if (parts.Length > 1)
				Engine.RunSeconds(float.Parse(parts[1], CultureInfo.InvariantCulture));
			else
				Engine.RunFrame();
			Input.SetKeys();
			Engine.RunFrame();
		}
		Console.WriteLine("> " + line);
		Console.WriteLine(Screen());
		for (; logShown < Engine.Log.Count; logShown++)
			Console.WriteLine("  log: " + Engine.Log[logShown]);
	}

	/// <summary>What the last frame drew, in drawing order, and the state of a level.</summary>
	public static string Screen()
	{
		string drawn = string.Join(" | ", GUI.drawings.Where(d => d.text != null && d.color.a > 0f).Select(d => d.text.Replace("\n", " ").Trim()).Where(t => t.Length > 0)
			.Concat(UnityEngine.Object.FindObjectsOfType<AnimatedLogo>().Select(l => l.name)).Distinct());
		string screen = "  scene " + Application.loadedLevel + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + ": " + (drawn.Length > 0 ? drawn : GameObject.FindWithTag("world") != null && World.hero != null ? "(the level, no GUI)" : "(black)");
		if (GameObject.FindWithTag("world") != null && World.hero != null)
			screen += "\n  hero at " + World.hero.transform.position + ", words: " + string.Join(" ", WordCraft.horizontalWordCrafts ?? new System.Collections.Generic.List<string>())
				+ ", switched on: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<Assets>().Where(a => a.myAnimator && a.wordCraftWords.Any(w => a.myAnimator.GetBool(w))).Select(a => a.name));
		if (HeroController.heroIsUsingDisplay && HeroController.displaySript)
			screen += "\n  display: " + string.Join(" ", HeroController.displaySript.useMachine.allowedWords.Replace("-", "").Distinct())
				+ ", queue: " + myClasses.StringManager.GetReversedWord(HeroController.displaySript.useMachine.instantiationStrings.ToArray());
		return screen;
	}
}
