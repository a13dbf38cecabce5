// Stands in for Steamworks.NET's SteamManager companion script: one instance, made on first use of
// Initialized and kept over scene loads; it starts Steam in Awake, runs its callbacks each frame and shuts it down.
using UnityEngine;
using Steamworks;

public class SteamManager : MonoBehaviour
{
	private static SteamManager s_instance;
	private bool m_bInitialized;

	private static SteamManager Instance {
		get {
			if (s_instance == null) {
				return new GameObject("SteamManager").AddComponent<SteamManager>();
			}
			return s_instance;
		}
	}

	public static bool Initialized {
		get { return Instance.m_bInitialized; }
	}

	private void Awake()
	{
		if (s_instance != null) {
			Destroy(gameObject);
			return;
		}
		s_instance = this;
		DontDestroyOnLoad(gameObject);
		// Steamworks.NET's version calls RestartAppIfNecessary first; this stub goes straight to
		// Init.
		m_bInitialized = SteamAPI.Init();
		if (!m_bInitialized) {
			Debug.LogError("[Steamworks.NET] SteamAPI_Init() failed.");
		}
	}

	private void OnDestroy()
	{
		if (s_instance != this) {
			return;
		}
		s_instance = null;
		if (m_bInitialized) {
			SteamAPI.Shutdown();
		}
	}

	private void Update()
	{
		if (m_bInitialized) {
			SteamAPI.RunCallbacks();
		}
	}
}
