/// <summary>
/// Achievements, stats and leaderboards: Steam when available, else nothing happens.
/// </summary>
public class AchievementWrapper
{
	private static AchievementWrapper mInstance;

	/// <summary>
	/// Stays null when Steam is not available at construction; every wrapper method then does
	/// nothing or returns -1.
	/// </summary>
	private AchievementEngine mEngine;

	/// <summary>
	/// Creates the single instance on the first call and returns that same one afterwards, so the
	/// engine choice is made once.
	/// </summary>
	public static AchievementWrapper getInstance()
	{
		if (mInstance == null) {
			mInstance = new AchievementWrapper();
		}
		return mInstance;
	}

	private AchievementWrapper()
	{
		if (SteamAchievement.isAvailable()) {
			mEngine = new SteamAchievement();
		}
	}

	/// <summary>
	/// Always stores the stat, then registers the achievement once _value reaches _max; below it,
	/// progress is shown only with _force. With _max 10: value 10 registers, value 7 with _force
	/// indicates progress, value 7 without only sets the stat.
	/// </summary>
	public void setStatForAchievement(string _achievement, string _stat, int _value, int _max, bool _force)
	{
		if (mEngine == null) {
			return;
		}
		mEngine.setStat(_stat, _value);
		if (_value >= _max) {
			mEngine.registerAchievement(_achievement);
		} else if (_force) {
			mEngine.indicateProcess(_achievement, _stat, _max);
		}
	}

	/// <summary>
	/// -1 stands for no engine here and in the leaderboard getters below.
	/// </summary>
	public int getStat(string _name)
	{
		if (mEngine == null) {
			return -1;
		}
		return mEngine.getStat(_name);
	}

	public void setStat(string _name, int _value)
	{
		if (mEngine != null) {
			mEngine.setStat(_name, _value);
		}
	}

	public void registerAchievement(string _name)
	{
		if (mEngine != null) {
			mEngine.registerAchievement(_name);
		}
	}

	public void ResetOnlyStats()
	{
		if (mEngine != null) {
			mEngine.resetOnlyStats();
		}
	}

	/// <summary>
	/// Calls the engine's resetAllAchievements, unlike ResetOnlyStats above.
	/// </summary>
	public void ResetEveryThing()
	{
		if (mEngine != null) {
			mEngine.resetAllAchievements();
		}
	}

	public void RefreshLeaderboard(string _name)
	{
		if (mEngine != null) {
			mEngine.RefreshLeaderboard(_name);
		}
	}

	public void UpdateLeaderboard(string _name, int _value)
	{
		if (mEngine != null) {
			mEngine.UpdateLeaderboard(_name, _value);
		}
	}

	public void ResetLeaderboard(string _name)
	{
		if (mEngine != null) {
			mEngine.ResetLeaderboard(_name);
		}
	}

	public int GetPlayerValueForLeaderboard(string _name)
	{
		if (mEngine == null) {
			return -1;
		}
		return mEngine.GetPlayerValueForLeaderboard(_name);
	}

	/// <summary>
	/// Maps onto the engine's GetMyRankForLeaderboard.
	/// </summary>
	public int GetPlayerRankForLeaderboard(string _name)
	{
		if (mEngine == null) {
			return -1;
		}
		return mEngine.GetMyRankForLeaderboard(_name);
	}

	public int GetNumberOfEntriesForLeaderboard(string _name)
	{
		if (mEngine == null) {
			return -1;
		}
		return mEngine.GetNumberOfEntriesForLeaderboard(_name);
	}

	public int GetMaxForLeaderboard(string _name)
	{
		if (mEngine == null) {
			return -1;
		}
		return mEngine.GetMaxForLeaderboard(_name);
	}
}
