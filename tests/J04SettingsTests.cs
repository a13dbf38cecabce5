/*
 * Works the settings menu from the main menu. Each result is checked twice: on the screen texts,
 * and in what the SaveGameWrapper singleton holds. So every change is shown to be stored, not only
 * displayed. Brightness, graphics quality, the scrambler icon, the controls and credits pages, and
 * progress reset each get their own test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J04SettingsTests
{
	/// <summary>
	/// The property calls getInstance on every read, so each assertion reads whatever instance is
	/// current after the menu has acted.
	/// </summary>
	static SaveGameWrapper Save { get { return SaveGameWrapper.getInstance(); } }

	static void OpenSettings()
	{
		Player.ToMainMenu();
		// Without saved progress the menu is [START], SETTINGS, EXIT (see the last test), so one
		// DownArrow and Return open settings.
		Player.Press(KeyCode.DownArrow);
		Player.Press(KeyCode.Return);
	}

	[Fact]
	public void J04_GammaSliderAndGraphicsQualityAreSaved()
	{
		OpenSettings();
		Player.Select("BRIGHTNESS");
		Player.Press(KeyCode.Return);
		Assert.Contains("GAMMA", Player.Screen());
		// Holding RightArrow for one second raises the slider, and Return commits it. The saved
		// "gamma" must then fall between 1.3 and 1.6.
		Player.Hold(1f, KeyCode.RightArrow);
		Player.Press(KeyCode.Return);
		Assert.InRange(Save.GetFloat("gamma"), 1.3f, 1.6f);
		Assert.Contains("[BRIGHTNESS]", Player.Points());

		Player.Press(KeyCode.DownArrow);
		Player.Press(KeyCode.DownArrow);
		Assert.Contains("GRAPHICS LOW_0", Player.Screen());
		// Each Return moves the quality on: LOW_0 saves 0 and MED_0 saves 1. Two more presses come
		// back to LOW_0, so the option cycles through three values.
		Player.Press(KeyCode.Return);
		Assert.Contains("GRAPHICS MED_0", Player.Screen());
		Assert.Equal(1, Save.GetInt("graphicSettings"));
		Player.Press(KeyCode.Return);
		Player.Press(KeyCode.Return);
		Assert.Contains("GRAPHICS LOW_0", Player.Screen());
		Assert.Equal(0, Save.GetInt("graphicSettings"));
		Assert.Empty(Player.Errors());
	}

	[Fact]
	public void J04_ScramblerIconTogglesAndIsSaved()
	{
		OpenSettings();
		Player.Select("CREDITS");
		Player.Press(KeyCode.DownArrow);
		Player.Press(KeyCode.DownArrow);
		Assert.Contains("SCRAMBLER ICON ON_0", Player.Screen());
		Player.Press(KeyCode.Return);
		Assert.Contains("SCRAMBLER ICON OFF_0", Player.Screen());
		Assert.Equal(0, Save.GetInt("worldScramblerIcon"));
	}

	[Fact]
	public void J04_CreditsAndControlsShowAndBackReturns()
	{
		OpenSettings();
		Player.Press(KeyCode.Return);
		Assert.Contains("controls_0", Player.Screen());
		Player.Press(KeyCode.Escape);
		Player.Select("CREDITS");
		Player.Press(KeyCode.Return);
		Assert.Equal(new[] { "CREDITS", "back_0" }, Player.Screen().Distinct());
		Player.Press(KeyCode.Escape);
		Assert.Contains("[CREDITS]", Player.Points());
	}

	[Fact]
	public void J04_ResetProgressZeroesTheProgressKeys()
	{
		Player.SaveProgress(2, 3, 20);
		Save.SetInt("quote_0", 1);
		Save.SaveGameStorage();
		Player.ToMainMenu(keepSave: true);
		// With progress saved the main menu holds an extra entry, so settings is two DownArrows
		// down here. After the reset the menu falls back to [START], SETTINGS, EXIT.
		Player.Press(KeyCode.DownArrow);
		Player.Press(KeyCode.DownArrow);
		Player.Press(KeyCode.Return);
		Player.Select("RESETPROGRESS");
		Player.Press(KeyCode.Return);
		Assert.Contains("RESET ALL PROGRESS?", Player.Screen());
		Player.Press(KeyCode.Return);

		// The quote_0 flag written above must be zeroed along with the three progress keys.
		Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { "chapter", "segment", "achievedSegments", "quote_0" }.Select(Save.GetInt));
		Assert.Equal(new[] { "[START]", "SETTINGS", "EXIT" }, Player.Points());
	}
}
