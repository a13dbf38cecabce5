/*
 * Checks the Steam achievement layer: crafted-word counts and thresholds, lie tracking, the
 * leaderboard rank, the overlay's pause, and the fallbacks when Steam is not running. Unlocked
 * reads an achievement through SteamUserStats, and Frames runs a given number of engine frames
 * between calls and checks.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

public class J27AchievementTests
{
	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.RunFrame();
	}

	static bool Unlocked(string name)
	{
		SteamUserStats.GetAchievement(name, out bool achieved);
		return achieved;
	}

	[Fact]
	public void J27_CraftedWordsLiesAndOverlay()
	{
		Play.NewStart();
		TypomanAchievement.RefreshFoundWordsLeaderboard();
		Frames(5);

		TypomanAchievement.SetNumberOfCraftedWords(30);
		// Three lie calls, one of them a repeat, are expected to leave LIE_STAT at 1.
		TypomanAchievement.CreatedLie(2, 6);
		TypomanAchievement.CreatedLie(2, 6);
		TypomanAchievement.CreatedLie(2, 7);
		Frames(5);

		Assert.True(Unlocked("GEN_CRAFT_1"));
		Assert.Equal(30, TypomanAchievement.GetNumberOfCraftedWords());
		Assert.Equal(30, TypomanAchievement.GetMaxForNumberCraftedWords());
		Assert.Equal(1, TypomanAchievement.GetPlayerRankForNumberCraftedWords());
		Assert.Equal(1, AchievementWrapper.getInstance().getStat("LIE_STAT"));

		SteamAPI.SetOverlayActive(true);
		Engine.RunFrame();
		// An open overlay stops time and audio, and closing it restores both on the next frame.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		SteamAPI.SetOverlayActive(false);
		Engine.RunFrame();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.DoesNotContain(Engine.Log, line => line.StartsWith("Exception"));
	}

	[Fact]
	public void J27_TheOverlayTakesThePlayersKeysWhileItIsOpen()
	{
		Player.ResumeAt(0, 2);
		Program.RunLine("LeftShift+Tab");
		Assert.Equal(0f, Time.timeScale);
		// Escape pressed while the overlay is open must record no points, and once the overlay
		// closes, time runs at 1 again.
		Program.RunLine("Escape");
		Program.RunLine("LeftShift+Tab");

		Assert.Empty(Player.Points());
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void J27_UnlockThresholds()
	{
		Play.NewStart();

		TypomanAchievement.SetNumberOfCraftedWords(10);
		// Below 30 only progress is logged. 30 is GEN_CRAFT_1's threshold and 100 is
		// GEN_CRAFT_2's, while GEN_CRAFT_3 stays locked at 100.
		Assert.Contains("Steam: achievement progress GEN_CRAFT_1 10/30", Engine.Log);
		TypomanAchievement.SetNumberOfCraftedWords(29);
		Assert.False(Unlocked("GEN_CRAFT_1"));
		TypomanAchievement.SetNumberOfCraftedWords(99);
		Assert.False(Unlocked("GEN_CRAFT_2"));
		TypomanAchievement.SetNumberOfCraftedWords(100);
		Assert.True(Unlocked("GEN_CRAFT_2"));
		Assert.False(Unlocked("GEN_CRAFT_3"));

		foreach (int[] lie in new[] { new[] { 2, 6 }, new[] { 2, 11 }, new[] { 2, 13 }, new[] { 3, 3 }, new[] { 3, 7 } })
			TypomanAchievement.CreatedLie(lie[0], lie[1]);
		// Five distinct lies are not enough for GEN_LIAR, and the sixth unlocks it.
		Assert.False(Unlocked("GEN_LIAR"));
		TypomanAchievement.CreatedLie(3, 8);
		Assert.True(Unlocked("GEN_LIAR"));
	}

	[Fact]
	public void J27_SteamNotRunningNoEngine()
	{
		Play.NewStart();
		SteamAPI.running = false;

		TypomanAchievement.SetNumberOfCraftedWords(30);
		TypomanAchievement.RefreshFoundWordsLeaderboard();
		Frames(3);

		// With Steam off, both getters return -1, no SteamArchivmentEngine object is created, and
		// nothing throws.
		Assert.Equal(-1, TypomanAchievement.GetNumberOfCraftedWords());
		Assert.Equal(-1, TypomanAchievement.GetPlayerRankForNumberCraftedWords());
		Assert.Null(GameObject.Find("SteamArchivmentEngine"));
		Assert.DoesNotContain(Engine.Log, line => line.StartsWith("Exception"));
	}
}
