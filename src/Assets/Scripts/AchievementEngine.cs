/// <summary>
/// A platform's achievements, stats and leaderboards (Steam: SteamAchievement).
/// </summary>
public interface AchievementEngine
{
	int getStat(string _name);
	void setStat(string _name, int _value);
	/// <summary>
	/// The wrapper calls this only when a stat stays below _max and the caller forces it, passing
	/// the achievement name, its stat name and the target.
	/// </summary>
	void indicateProcess(string _AchName, string _statName, int _max);
	void registerAchievement(string _name);
	void resetOnlyStats();
	void resetAllAchievements();
	void RefreshLeaderboard(string _name);
	void UpdateLeaderboard(string _name, int _value);
	void ResetLeaderboard(string _name);
	/// <summary>
	/// Reached through the wrapper's GetPlayerRankForLeaderboard.
	/// </summary>
	int GetMyRankForLeaderboard(string _name);
	int GetNumberOfEntriesForLeaderboard(string _name);
	int GetMaxForLeaderboard(string _name);
	int GetPlayerValueForLeaderboard(string _name);
}
