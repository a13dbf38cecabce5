// Stands in for Steamworks.NET's SteamUserStats (pre-SDK-1.61 shape, with RequestCurrentStats) and its leaderboard types:
// the stats, achievements and leaderboard entries of the one local user. Every name the game uses is a stat,
// achievement or leaderboard of the app. Stored stats and achievements (StoreStats, ResetAllStats) and uploaded
// scores are written to SteamAPI.storagePath and read back by SteamAPI.Init.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Steamworks
{
	public enum ELeaderboardDataRequest
	{
		k_ELeaderboardDataRequestGlobal = 0,
		k_ELeaderboardDataRequestGlobalAroundUser = 1
	}

	public enum ELeaderboardUploadScoreMethod
	{
		k_ELeaderboardUploadScoreMethodForceUpdate = 2
	}

	public struct SteamLeaderboard_t
	{
		public ulong m_SteamLeaderboard;
	}

	public struct SteamLeaderboardEntries_t
	{
		public ulong m_SteamLeaderboardEntries;
	}

	/// <summary>
	/// Steamworks.NET's entry also carries the user's Steam ID, a detail count and a UGC handle;
	/// only rank and score exist here.
	/// </summary>
	public struct LeaderboardEntry_t
	{
		public int m_nGlobalRank;
		public int m_nScore;
	}

	public struct LeaderboardFindResult_t
	{
		public SteamLeaderboard_t m_hSteamLeaderboard;
		public byte m_bLeaderboardFound;
	}

	public struct LeaderboardScoresDownloaded_t
	{
		public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries;
		public int m_cEntryCount;
	}

	/// <summary>
	/// Empty here, unlike Steamworks.NET, whose upload result reports success, the score, whether
	/// it changed and the new rank.
	/// </summary>
	public struct LeaderboardScoreUploaded_t
	{
	}

	public static class SteamUserStats
	{
		private static Dictionary<string, int> stats = new Dictionary<string, int>();
		private static Dictionary<string, bool> achievements = new Dictionary<string, bool>();
		private static Dictionary<string, int> scores = new Dictionary<string, int>();
		private static List<string> leaderboards = new List<string>();
		private static Dictionary<ulong, LeaderboardEntry_t[]> downloads = new Dictionary<ulong, LeaderboardEntry_t[]>();

		private static string StatsFile { get { return Path.Combine(SteamAPI.storagePath, "userstats.txt"); } }
		private static string ScoresFile { get { return Path.Combine(SteamAPI.storagePath, "leaderboards.txt"); } }

		internal static void Load()
		{
			stats.Clear();
			achievements.Clear();
			scores.Clear();
			leaderboards.Clear();
			downloads.Clear();
			if (File.Exists(StatsFile)) {
				foreach (string line in File.ReadAllLines(StatsFile)) {
					string[] f = line.Split('\t');
					if (f[0] == "stat") {
						stats[f[1]] = int.Parse(f[2]);
					} else if (f[0] == "achievement") {
						achievements[f[1]] = f[2] == "1";
					}
				}
			}
			if (File.Exists(ScoresFile)) {
				foreach (string line in File.ReadAllLines(ScoresFile)) {
					string[] f = line.Split('\t');
					scores[f[0]] = int.Parse(f[1]);
				}
			}
		}

		private static void SaveStats()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in stats) {
				lines.Add("stat\t" + kv.Key + "\t" + kv.Value);
			}
			foreach (KeyValuePair<string, bool> kv in achievements) {
				lines.Add("achievement\t" + kv.Key + "\t" + (kv.Value ? "1" : "0"));
			}
			Directory.CreateDirectory(SteamAPI.storagePath);
			File.WriteAllLines(StatsFile, lines);
		}

		private static void SaveScores()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in scores) {
				lines.Add(kv.Key + "\t" + kv.Value);
			}
			Directory.CreateDirectory(SteamAPI.storagePath);
			File.WriteAllLines(ScoresFile, lines);
		}

		// The local client holds the user's stats already.
		public static bool RequestCurrentStats()
		{
			SteamAPI.Check();
			return true;
		}

		public static bool GetStat(string pchName, out int pData)
		{
			SteamAPI.Check();
			// An unknown name gives 0 and true here, whereas Steam returns false for a stat the
			// app does not define.
			stats.TryGetValue(pchName, out pData);
			return true;
		}

		public static bool SetStat(string pchName, int nData)
		{
			SteamAPI.Check();
			stats[pchName] = nData;
			return true;
		}

		public static bool StoreStats()
		{
			SteamAPI.Check();
			// Writes the file at once and posts no UserStatsStored_t callback, unlike Steam, which
			// stores asynchronously and reports through that callback.
			SaveStats();
			return true;
		}

		// The global total over all users: here the one user's stored value.
		public static bool GetGlobalStat(string pchStatName, out long pData)
		{
			SteamAPI.Check();
			int value;
			stats.TryGetValue(pchStatName, out value);
			pData = value;
			return true;
		}

		// The client's progress popup, written to the log.
		public static bool IndicateAchievementProgress(string pchName, uint nCurProgress, uint nMaxProgress)
		{
			SteamAPI.Check();
			bool achieved;
			achievements.TryGetValue(pchName, out achieved);
			if (achieved) {
				return false;
			}
			Debug.Log("Steam: achievement progress " + pchName + " " + nCurProgress + "/" + nMaxProgress);
			return true;
		}

		public static bool SetAchievement(string pchName)
		{
			SteamAPI.Check();
			bool achieved;
			achievements.TryGetValue(pchName, out achieved);
			if (!achieved) {
				achievements[pchName] = true;
				Debug.Log("Steam: achievement unlocked " + pchName);
			}
			return true;
		}

		public static bool GetAchievement(string pchName, out bool pbAchieved)
		{
			SteamAPI.Check();
			achievements.TryGetValue(pchName, out pbAchieved);
			return true;
		}

		public static bool ClearAchievement(string pchName)
		{
			SteamAPI.Check();
			if (pchName == null) {
				return false;
			}
			achievements[pchName] = false;
			return true;
		}

		// The achievements known to the client: every one the game has set.
		public static uint GetNumAchievements()
		{
			SteamAPI.Check();
			return (uint)achievements.Count;
		}

		public static string GetAchievementName(uint iAchievement)
		{
			SteamAPI.Check();
			int i = 0;
			foreach (string name in achievements.Keys) {
				if (i++ == iAchievement) {
					return name;
				}
			}
			return "";
		}

		// The app has no achievement icons here: 0 is "no image".
		public static int GetAchievementIcon(string pchName)
		{
			SteamAPI.Check();
			return 0;
		}

		public static bool ResetAllStats(bool bAchievementsToo)
		{
			SteamAPI.Check();
			stats.Clear();
			if (bAchievementsToo) {
				foreach (string name in new List<string>(achievements.Keys)) {
					achievements[name] = false;
				}
			}
			SaveStats();
			return true;
		}

		public static SteamAPICall_t FindLeaderboard(string pchLeaderboardName)
		{
			SteamAPI.Check();
			// Any name is found here: it is added on first use, and its 1-based list position
			// becomes the handle. Steam reports m_bLeaderboardFound as 0 for a name the app lacks.
			if (!leaderboards.Contains(pchLeaderboardName)) {
				leaderboards.Add(pchLeaderboardName);
			}
			LeaderboardFindResult_t result = new LeaderboardFindResult_t();
			result.m_hSteamLeaderboard.m_SteamLeaderboard = (ulong)(leaderboards.IndexOf(pchLeaderboardName) + 1);
			result.m_bLeaderboardFound = 1;
			return SteamAPI.Call(result);
		}

		private static string BoardName(SteamLeaderboard_t hSteamLeaderboard)
		{
			int i = (int)hSteamLeaderboard.m_SteamLeaderboard - 1;
			return i >= 0 && i < leaderboards.Count ? leaderboards[i] : null;
		}

		// An unknown handle is no call (0). Ranges: global ranks from 1, or offsets around the user (the user is at 0). The one user is rank 1.
		public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardDataRequest eLeaderboardDataRequest, int nRangeStart, int nRangeEnd)
		{
			SteamAPI.Check();
			string board = BoardName(hSteamLeaderboard);
			if (board == null) {
				return new SteamAPICall_t(0);
			}
			int userPlace = eLeaderboardDataRequest == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal ? 1 : 0;
			List<LeaderboardEntry_t> entries = new List<LeaderboardEntry_t>();
			if (scores.ContainsKey(board) && nRangeStart <= userPlace && userPlace <= nRangeEnd) {
				LeaderboardEntry_t entry = new LeaderboardEntry_t();
				entry.m_nGlobalRank = 1;
				entry.m_nScore = scores[board];
				entries.Add(entry);
			}
			LeaderboardScoresDownloaded_t result = new LeaderboardScoresDownloaded_t();
			result.m_hSteamLeaderboardEntries.m_SteamLeaderboardEntries = (ulong)(downloads.Count + 1);
			result.m_cEntryCount = entries.Count;
			downloads[result.m_hSteamLeaderboardEntries.m_SteamLeaderboardEntries] = entries.ToArray();
			return SteamAPI.Call(result);
		}

		public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t hSteamLeaderboardEntries, int index, out LeaderboardEntry_t pLeaderboardEntry, int[] pDetails, int cDetailsMax)
		{
			SteamAPI.Check();
			pLeaderboardEntry = new LeaderboardEntry_t();
			LeaderboardEntry_t[] entries;
			if (!downloads.TryGetValue(hSteamLeaderboardEntries.m_SteamLeaderboardEntries, out entries) || index < 0 || index >= entries.Length) {
				return false;
			}
			// pDetails and cDetailsMax are ignored and no details are copied, while Steam fills
			// the array with up to cDetailsMax details.
			pLeaderboardEntry = entries[index];
			return true;
		}

		public static int GetLeaderboardEntryCount(SteamLeaderboard_t hSteamLeaderboard)
		{
			SteamAPI.Check();
			string board = BoardName(hSteamLeaderboard);
			return board != null && scores.ContainsKey(board) ? 1 : 0;
		}

		public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
		{
			SteamAPI.Check();
			string board = BoardName(hSteamLeaderboard);
			if (board == null) {
				return new SteamAPICall_t(0);
			}
			scores[board] = nScore;
			SaveScores();
			return SteamAPI.Call(new LeaderboardScoreUploaded_t());
		}
	}
}
