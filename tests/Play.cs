using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Steamworks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game anew for a test, as a new run of the program: engine, statics, save folder.</summary>
public static class Play
{
	/// <summary>
	/// The statics are taken once, on the first start, before any test has changed them.
	/// </summary>
	static Dictionary<FieldInfo, object> initialStatics;
	static string saveDir;

	public static void NewStart(bool keepSave = false)
	{
		if (initialStatics == null)
			initialStatics = Snapshot();
		SteamAPI.Shutdown();
		Engine.Reset();
		foreach (var pair in initialStatics)
			pair.Key.SetValue(null, Copy(pair.Value));
		// Even with keepSave, a start that has no folder yet gets a new one.
		if (!keepSave || saveDir == null)
			saveDir = Directory.CreateTempSubdirectory("typoman").FullName;
		PlayerPrefs.FilePath = Path.Combine(saveDir, "playerprefs.json");
		SteamAPI.storagePath = Path.Combine(saveDir, "steam");
		// Every start begins with Steam running; tests that need it off set this afterwards.
		SteamAPI.running = true;
	}

	static Dictionary<FieldInfo, object> Snapshot()
	{
		var values = new Dictionary<FieldInfo, object>();
		foreach (Assembly a in new[] { typeof(World).Assembly, typeof(SteamAPI).Assembly })
			foreach (Type t in a.GetTypes().Where(t => !t.ContainsGenericParameters))
			{
				// The static constructor runs first, so the snapshot holds initialised values, not
				// defaults.
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly)
						values[f] = Copy(f.GetValue(null));
			}
		return values;
	}

	static object Copy(object value)
	{
		if (value is Array array)
		{
			// Clone is shallow, so nested one-dimensional arrays are copied again; arrays of
			// higher rank are cloned only once.
			Array copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length && copy.Rank == 1; i++)
				if (copy.GetValue(i) is Array)
					copy.SetValue(Copy(copy.GetValue(i)), i);
			return copy;
		}
		if (value is IList || value is IDictionary)
			return value.GetType().GetConstructor(new[] { value.GetType() }) != null
				? Activator.CreateInstance(value.GetType(), value)
				: Activator.CreateInstance(value.GetType(), ((IEnumerable)value).Cast<object>().ToList());
		// Everything else is shared as it is.
		return value;
	}
}

/// <summary>Runs the game from its start as a player does: keys, waits, and what the screen shows.</summary>
public static class Player
{
	public static readonly string[] MenuPoints = Enum.GetNames(typeof(Menu.MenuPointIndex));

	public static void StartGame(bool keepSave = false)
	{
		Play.NewStart(keepSave);
		Scenes.Register();
		Engine.LoadScene(0);
	}

	/// <summary>From the start to the main menu: the logos, any key, on a first start the gamma screen accepted.</summary>
	public static void ToMainMenu(bool keepSave = false)
	{
		StartGame(keepSave);
		Wait(8f);
		Press(KeyCode.Return);
		Wait(1f);
		// The gamma screen appears only on a first start.
		if (Shows("GAMMA"))
		{
			Press(KeyCode.Return);
			Wait(0.5f);
		}
	}

	/// <summary>A save with progress, as a run before this one left it.</summary>
	public static SaveGameWrapper SaveProgress(int chapter, int segment, int achievedSegments)
	{
		Play.NewStart();
		SaveGameWrapper save = SaveGameWrapper.getInstance();
		save.SetInt("chapter", chapter);
		save.SetInt("segment", segment);
		save.SetInt("achievedSegments", achievedSegments);
		return save;
	}

	/// <summary>A new start played to the first level as a player does: Press Any Key, the gamma screen, START.
	/// A layout given replaces scene 1.</summary>
	public static void StartFirstLevel(Action layout = null)
	{
		Play.NewStart();
		Scenes.Register();
		if (layout != null)
			Engine.RegisterScene(1, "Chapter0", layout);
		Engine.LoadScene(0);
		Wait(8f);
		Press(KeyCode.Return);
		Wait(1f);
		Press(KeyCode.Return);
		Wait(1f);
		Press(KeyCode.Return);
		Wait(3f);
	}

	/// <summary>A player who has reached a segment resumes it from the main menu.</summary>
	public static void ResumeAt(int chapter, int segment)
	{
		// Achieved segments are the segment plus the segment counts of all earlier chapters.
		int achieved = segment;
		for (int i = 0; i < chapter; i++)
			achieved += Scenes.SegmentCounts[i];
		// The save is written before the main menu loads, because ToMainMenu keeps this folder.
		SaveProgress(chapter, segment, achieved).SaveGameStorage();
		ToMainMenu(keepSave: true);
		Press(KeyCode.Return);
		Wait(3f);
	}

	public static void AssertNoExceptions()
	{
		// Comparing with "" puts the error lines into the failure message.
		Assert.Equal("", string.Join("\n", Errors()));
	}

	public static void Press(params KeyCode[] keys)
	{
		Input.SetKeys(keys);
		Engine.RunFrame();
		Input.SetKeys();
		// The key is released for one frame, so the next Press is a new key-down.
		Engine.RunFrame();
	}

	public static void Hold(float seconds, params KeyCode[] keys)
	{
		Input.SetKeys(keys);
		Engine.RunSeconds(seconds);
		Input.SetKeys();
		Engine.RunFrame();
	}

	public static void Wait(float seconds) { Engine.RunSeconds(seconds); }

	/// <summary>
	/// Only texts with some visible alpha count.
	/// </summary>
	public static string[] Screen() { return GUI.drawings.Where(d => d.text != null && d.color.a > 0f).Select(d => d.text).ToArray(); }

	public static bool Shows(string text) { return Screen().Contains(text); }

	/// <summary>The menu points drawn, the selected one in brackets.</summary>
	public static string[] Points() { return Screen().Where(t => MenuPoints.Contains(t.Trim('[', ']'))).ToArray(); }

	/// <summary>Moves the selection down to a menu point.</summary>
	public static void Select(string point)
	{
		// It stops after 8 presses whether or not the point was reached.
		for (int i = 0; i < 8 && !Points().Contains("[" + point + "]"); i++)
			Press(KeyCode.DownArrow);
	}

	/// <summary>Selects a menu point and takes it.</summary>
	public static void Pick(string point)
	{
		Select(point);
		Press(KeyCode.Return);
	}

	public static string[] Errors() { return Engine.Log.Where(l => l.StartsWith("Exception")).ToArray(); }
}
