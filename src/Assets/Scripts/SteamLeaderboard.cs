/*
 * Tracks one Steam leaderboard for the local player. The constructor starts an asynchronous lookup
 * of the leaderboard handle. Once found, two downloads follow: the top entry, which gives the best
 * value, and the player's own entry, which gives rank and score. CallResult handlers arrive later
 * and share the flag fields to decide when a score may be uploaded. Failed I/O is retried by
 * repeating the download or the upload.
 */
using UnityEngine;
using Steamworks;

public class SteamLeaderboard {

	private SteamLeaderboard_t mLeaderboard;

	private bool mReceivedLeaderboard = false;

	/// <summary>
	/// True while a FindLeaderboard request is pending, so updatePlayerValue starts no second
	/// lookup.
	/// </summary>
	private bool mCallRunning = false;

	/// <summary>
	/// Set once the player's own entry, or its absence, has been downloaded.
	/// </summary>
	private bool mReceivedValue = false;

	/// <summary>
	/// Set by Reset so the next update skips the higher-only guard and uploads.
	/// </summary>
	private bool mOverwriteForNextUpdate = false;

    private CallResult<LeaderboardFindResult_t> mLeaderboardCallResult;
    private CallResult<LeaderboardScoresDownloaded_t> mLeaderboardEntriesCallResult;
    private CallResult<LeaderboardScoresDownloaded_t> mLeaderboardMyEntrieCallResult;
    private CallResult<LeaderboardScoreUploaded_t> mLeaderboardUploadCallResult;

	/// <summary>
	/// -1 means not yet known for all four cached values.
	/// </summary>
	private int mValue = -1;
	private int mRank = -1;
	private int mBestValue = -1;
	private int mNumberOfEntries = -1;

	public SteamLeaderboard(string name)
	{
		mLeaderboardCallResult = CallResult<LeaderboardFindResult_t>.Create (OnReceivedLeaderboard);
		mLeaderboardEntriesCallResult = CallResult<LeaderboardScoresDownloaded_t>.Create (OnLeaderboardScoresDownloaded);
		mLeaderboardMyEntrieCallResult = CallResult<LeaderboardScoresDownloaded_t>.Create (OnMyScoresDownloaded);
		mLeaderboardUploadCallResult = CallResult<LeaderboardScoreUploaded_t>.Create (UploadLeaderScoreFinished);

		receiveLeaderboard ();
	}

	private void receiveLeaderboard()
	{
		SteamAPICall_t hSteamAPICall = SteamUserStats.FindLeaderboard ("LEA_CRAF_WORD");
		mLeaderboardCallResult.Set (hSteamAPICall);
		mCallRunning = true;
	}

	public void Refresh()
	{
		receiveEntries ();
	}

	private void receiveEntries ()
	{
		// The global request for ranks 1 to 1 fetches only the top entry; the request around the
		// user with range 0 to 0 fetches only the player's own entry.
		SteamAPICall_t hSteamAPICall = SteamUserStats.DownloadLeaderboardEntries (mLeaderboard, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal, 1, 1);
		mLeaderboardEntriesCallResult.Set (hSteamAPICall);

		hSteamAPICall = SteamUserStats.DownloadLeaderboardEntries (mLeaderboard, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser, 0, 0);
		mLeaderboardMyEntrieCallResult.Set (hSteamAPICall);

		// Read straight from the handle, not from either download.
		mNumberOfEntries = SteamUserStats.GetLeaderboardEntryCount (mLeaderboard);
	}

	public void updatePlayerValue( int _value )
	{
		// Without the overwrite flag, lower values and an unknown current value are ignored, e.g.
		// with mValue 50, 30 is dropped and 70 is kept.
		if (!mOverwriteForNextUpdate) {
			if (mValue > _value || mValue < 0 ){
				return;
			}
		}
		mValue = _value;

		if (!mReceivedLeaderboard && !mCallRunning) {
			receiveLeaderboard ();
				
		} else if ((mReceivedLeaderboard && mReceivedValue ) || (mOverwriteForNextUpdate && !mReceivedValue)) {
			mOverwriteForNextUpdate = false;
			SteamAPICall_t hSteamAPICall = SteamUserStats.UploadLeaderboardScore (mLeaderboard, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodForceUpdate, mValue, null, 0);
			mLeaderboardUploadCallResult.Set (hSteamAPICall);
		}
	}

	public void Reset()
	{
		// A value of 0 with the overwrite flag pushes a zero score past the guard.
		mValue = 0;
		mOverwriteForNextUpdate = true;
		updatePlayerValue (mValue);
	}
		
	void UploadLeaderScoreFinished (LeaderboardScoreUploaded_t pCallback, bool bIOFailure) {
		// On I/O failure, a zero score with no known rank triggers a download again; otherwise the
		// upload is retried. On success the download refreshes rank and best value.
		if (bIOFailure) {
			if(mRank == -1 && mValue == 0){
				receiveEntries ();
			} else {
				updatePlayerValue (mValue);
			}
		} else {
			receiveEntries ();
		}
	}		


	void OnReceivedLeaderboard(LeaderboardFindResult_t pCallback, bool bIOFailure) {
		// The pending flag is cleared even on failure, so a later update can start a new lookup.
		mCallRunning = false;
		if (pCallback.m_bLeaderboardFound == 1 && !bIOFailure) {
			mReceivedLeaderboard = true;
			mLeaderboard = pCallback.m_hSteamLeaderboard;

			receiveEntries ();
		}
		// Handles a value set before the handle arrived.
		updatePlayerValue (mValue);
	}

	public int GetBestValue()
	{
		return mBestValue;
	}

	public int GetMyValue()
	{
		return mValue;
	}

	public int GetMyRank()
	{
		return mRank;
	}

	public int GetNumberOfEntries()
	{
		return mNumberOfEntries;
	}

	private void OnLeaderboardScoresDownloaded(LeaderboardScoresDownloaded_t pLeaderboardScoresDownloaded, bool bIOFailure)
	{
		if (!bIOFailure)
		{
			for (int index = 0; index < 1; index++) 
			{
				LeaderboardEntry_t leaderboardEntry;
				SteamUserStats.GetDownloadedLeaderboardEntry(pLeaderboardScoresDownloaded.m_hSteamLeaderboardEntries, index, out leaderboardEntry, null, 0);

				mBestValue = leaderboardEntry.m_nScore;
			}
		} else {
			receiveEntries ();
		}
	}

	private void OnMyScoresDownloaded(LeaderboardScoresDownloaded_t pLeaderboardScoresDownloaded, bool bIOFailure)
	{
		if (!bIOFailure) 
		{
			// A higher server score replaces the local value; a higher local value is uploaded
			// again.
			for (int index = 0; index < pLeaderboardScoresDownloaded.m_cEntryCount; index++) 
			{
				LeaderboardEntry_t leaderboardEntry;
				SteamUserStats.GetDownloadedLeaderboardEntry(pLeaderboardScoresDownloaded.m_hSteamLeaderboardEntries, index, out leaderboardEntry, null, 0);
				mReceivedValue = true;
				mRank = leaderboardEntry.m_nGlobalRank;
				if (mValue < leaderboardEntry.m_nScore) {
					mValue = leaderboardEntry.m_nScore;
				}else if( mValue > leaderboardEntry.m_nScore) {
					updatePlayerValue( mValue);
				}
			}

			// No entry means the player is not on the board yet, so a value of at least 0 is
			// uploaded.
			if (pLeaderboardScoresDownloaded.m_cEntryCount == 0) {
				if (mValue < 0) {
					mValue = 0;
				}
				mReceivedValue = true;
				updatePlayerValue(mValue);
			}

		} else {
			receiveEntries ();
		}
	}
}
