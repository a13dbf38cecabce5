/*
 * Wraps Steam stats, achievements and leaderboards for the game through the Steamworks API. The
 * constructor creates a persistent GameObject carrying SteamManager, requests the current stats
 * when Steam is initialized and registers an overlay callback. Leaderboards are created on first
 * use by name and cached in a dictionary, and every leaderboard method goes through
 * getLeaderboard. While the Steam overlay is open the game's time and audio are paused, and the
 * saved time scale is restored when it closes.
 */
using UnityEngine;
using System.Collections.Generic;
using Steamworks;

public class SteamAchievement : AchievementEngine {
	protected Callback<GameOverlayActivated_t> m_GameOverlayActivated;

    private GameObject mSteamMangerObject;

	private float mOldTimeScale = 1.0f;

	private Dictionary<string, SteamLeaderboard> mLeaderboards;

	public SteamAchievement()
    {
        mSteamMangerObject = new GameObject("SteamArchivmentEngine");
        mSteamMangerObject.AddComponent<SteamManager>();


        // DontDestroyOnLoad keeps the SteamManager object alive across scene loads, so Steam stays
        // set up for the whole session.
        Object.DontDestroyOnLoad(mSteamMangerObject);

		mLeaderboards = new Dictionary<string, SteamLeaderboard>();

		// Stats and achievement reads need the current stats requested first, and the request is
		// only made when Steam initialized.
		if (SteamManager.Initialized) {
			SteamUserStats.RequestCurrentStats();
		}
		// OnEnable is invoked from the constructor to register the overlay callback.
		OnEnable ();
    }

	public static bool isAvailable () {

		if (!SteamManager.Initialized) {
			return false;
		}

		return true;
	}

    public Texture2D getAchievementImage(string _name)
    {
        int handle = SteamUserStats.GetAchievementIcon(_name);

		uint width = 0;
		uint height = 0;
		SteamUtils.GetImageSize(handle, out width, out height);

        // RGBA uses 4 bytes per pixel, so a 64x64 icon needs a 16384-byte buffer.
        uint iconSize = width * height * 4;
        byte[] image = new byte[iconSize];

        if (SteamUtils.GetImageRGBA(handle, image, (int)iconSize))
        {
            Texture2D iconTexture = new Texture2D((int)width, (int)height, TextureFormat.RGBA32, false);
            iconTexture.LoadRawTextureData(image);
            iconTexture.Apply();
            return iconTexture;
        }

        // Returns null when Steam cannot copy the RGBA data for the icon.
        return null;
    }

    public int getStat(string _name)
    {
        int pData = 0;
        // A failed read gives -1, so callers can tell it from a stored zero.
        if (!SteamUserStats.GetStat(_name, out pData))
        {
            pData = -1;
        }
        return pData;
    }

    public void incrementStat(string _name)
    {
        int pData = 0;
        SteamUserStats.GetStat(_name, out pData);
        pData++;
        // Read, add one, then write back through setStat, which also stores and re-requests.
        setStat(_name, pData);
    }

    public void setStat(string _name, int _value)
    {
        SteamUserStats.SetStat(_name, _value);
        // Each change is stored at once, and the stats are requested again so later reads see the
        // stored value.
        SteamUserStats.StoreStats();
		SteamUserStats.RequestCurrentStats();
    }

	public long getGlobalStat (string _name)
	{
		long _value = 0;
		if (!SteamUserStats.GetGlobalStat (_name, out _value)) {
			_value = -1;
		}
		return _value;
	}

	public void indicateProcess(string _AchName, string _statName, int _max)
	{
		int pData = 0;
		SteamUserStats.GetStat(_statName, out pData);
		// The shown progress is capped at _max, e.g. a stat of 12 with _max 10 is shown as 10 of
		// 10.
		if (pData > _max) {
			pData = _max;
		}
		SteamUserStats.IndicateAchievementProgress (_AchName, (uint)pData, (uint)_max);
	}

    public void registerAchievement(string _name)
    {
        SteamUserStats.SetAchievement(_name);
        SteamUserStats.StoreStats();
    }

    public string[] getAllAchievementNames()
    {
        uint count = SteamUserStats.GetNumAchievements();
		string[] names = new string[count];

		for (uint i = 0; i < count; i++) {
			names [i] = SteamUserStats.GetAchievementName (i);
		}

		return names;
    }

    public bool isAchievementAlreadyDone(string _name)
    {
		bool returnValue = false;
		SteamUserStats.GetAchievement (_name, out returnValue);
		return returnValue;
    }

    public void resetOnlyStats()
    {
        SteamUserStats.ResetAllStats(false);
    }

    public void resetAllAchievements()
    {
        uint count = SteamUserStats.GetNumAchievements();
		string[] names = new string[count];

		// Each achievement is cleared by its index-based name.
		for (uint i = 0; i < names.Length; i++) 
        {
            names[i] = SteamUserStats.GetAchievementName(i);
            SteamUserStats.ClearAchievement(names[i]);
		}

		// The first call resets only the stats; the second, with true, also resets the
		// achievements, and then the result is stored.
		bool t = SteamUserStats.ResetAllStats( false );
		t = SteamUserStats.ResetAllStats( true );
		SteamUserStats.StoreStats();

		// Only leaderboards already cached in this object are reset to zero.
		foreach (KeyValuePair<string, SteamLeaderboard> leaderboard in mLeaderboards){
			leaderboard.Value.Reset();
		}
	}

	private void OnEnable() {
		if (SteamManager.Initialized) {
			m_GameOverlayActivated = Callback<GameOverlayActivated_t>.Create (OnGameOverlayActivated);
		}
	}

	private void OnGameOverlayActivated(GameOverlayActivated_t pCallback) 
	{
		// A nonzero m_bActive means the overlay opened, so the current time scale is saved before
		// freezing time and pausing audio.
		if (pCallback.m_bActive != 0) 
		{
			SteamUserStats.RequestCurrentStats();

			mOldTimeScale = Time.timeScale;
			Time.timeScale = 0.0f;
			AudioListener.pause = true;
		
		}else {
			Time.timeScale = mOldTimeScale;
			AudioListener.pause = false;
		}
	}
    
	public SteamLeaderboard getLeaderboard( string _name){
		// One SteamLeaderboard per name, so repeated calls share its state and pending Steam
		// requests; creating one starts its lookup.
		if( !mLeaderboards.ContainsKey( _name ) ){
			mLeaderboards.Add ( _name, new SteamLeaderboard( _name ));
		}
		return mLeaderboards [_name];
	}

	public void RefreshLeaderboard(string _name )
	{
		getLeaderboard (_name).Refresh ();
	}

	public void UpdateLeaderboard( string _name, int _value )
    {
		getLeaderboard( _name ).updatePlayerValue( _value );
    }

	public void ResetLeaderboard (string _name )
	{
		Debug.Log ("ResetLeaderboard " + _name);
		getLeaderboard( _name ).Reset();
	}

	/// <summary>
	/// These getters return the leaderboard's cached values, which stay -1 until Steam data has
	/// arrived.
	/// </summary>
	public int GetMyRankForLeaderboard(string _name)
	{
		return getLeaderboard( _name ).GetMyRank();
	}

	public int GetNumberOfEntriesForLeaderboard(string _name)
	{
		return getLeaderboard( _name ).GetNumberOfEntries();
	}

	public int GetMaxForLeaderboard(string _name)
	{
		return getLeaderboard (_name).GetBestValue();
	}

	public int GetPlayerValueForLeaderboard( string _name )
	{
		return getLeaderboard(_name).GetMyValue();
	}
}
