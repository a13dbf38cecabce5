// Stands in for Steamworks.NET's SteamAPI, SteamAPICall_t, Callback<T> and CallResult<T>:
// a local Steam client for one user. Callback and call-result handlers run on SteamAPI.RunCallbacks.
using System;
using System.Collections.Generic;
using System.IO;

namespace Steamworks
{
	public static class SteamAPI
	{
		// Host/test switch: false starts the Steam client as not running, so Init fails.
		public static bool running = true;
		// Folder of the local client: user stats, leaderboard entries and cloud files (set before Init).
		public static string storagePath = Path.Combine(AppContext.BaseDirectory, "SteamLocal");

		internal static bool initialized;
		private static List<Action> pending = new List<Action>();
		private static ulong lastCall;
		// Shutdown unregisters every callback, as Steamworks.NET's CallbackDispatcher does.
		internal static Action unregisterAll;

		public static bool Init()
		{
			if (!running) {
				return false;
			}
			if (!initialized) {
				initialized = true;
				SteamUserStats.Load();
			}
			return true;
		}

		public static void Shutdown()
		{
			initialized = false;
			pending.Clear();
			unregisterAll?.Invoke();
			unregisterAll = null;
		}

		public static void RunCallbacks()
		{
			if (!initialized) {
				return;
			}
			List<Action> due = pending;
			pending = new List<Action>();
			foreach (Action a in due) {
				a();
			}
		}

		// Host/test call: the user opens (true) or closes (false) the Steam overlay.
		public static void SetOverlayActive(bool active)
		{
			if (!initialized) {
				return;
			}
			UnityEngine.Debug.Log("Steam: overlay " + (active ? "opened" : "closed"));
			GameOverlayActivated_t param = new GameOverlayActivated_t();
			param.m_bActive = (byte)(active ? 1 : 0);
			pending.Add(() => Callback<GameOverlayActivated_t>.Dispatch(param));
		}

		internal static void Check()
		{
			if (!initialized) {
				throw new InvalidOperationException("Steamworks is not initialized.");
			}
		}

		// An asynchronous call whose result is handed to its CallResult on the next RunCallbacks.
		internal static SteamAPICall_t Call<T>(T result)
		{
			SteamAPICall_t handle = new SteamAPICall_t(++lastCall);
			pending.Add(() => CallResult<T>.Complete(handle, result));
			return handle;
		}
	}

	public struct SteamAPICall_t
	{
		public ulong m_SteamAPICall;

		public SteamAPICall_t(ulong value)
		{
			m_SteamAPICall = value;
		}
	}

	public struct GameOverlayActivated_t
	{
		public byte m_bActive;
	}

	public sealed class Callback<T>
	{
		public delegate void DispatchDelegate(T param);

		private static readonly List<Callback<T>> registered = new List<Callback<T>>();
		private DispatchDelegate m_Func;

		public static Callback<T> Create(DispatchDelegate func)
		{
			return new Callback<T>(func);
		}

		public Callback(DispatchDelegate func)
		{
			m_Func = func;
			registered.Add(this);
			SteamAPI.unregisterAll += registered.Clear;
		}

		internal static void Dispatch(T param)
		{
			foreach (Callback<T> c in registered.ToArray()) {
				c.m_Func(param);
			}
		}
	}

	public sealed class CallResult<T>
	{
		public delegate void APIDispatchDelegate(T param, bool bIOFailure);

		private static readonly Dictionary<ulong, CallResult<T>> waiting = new Dictionary<ulong, CallResult<T>>();
		private APIDispatchDelegate m_Func;
		private ulong m_hAPICall;

		public static CallResult<T> Create(APIDispatchDelegate func)
		{
			return new CallResult<T>(func);
		}

		public CallResult(APIDispatchDelegate func)
		{
			m_Func = func;
		}

		// Waits for this call; a call set before and not yet done is dropped.
		public void Set(SteamAPICall_t hAPICall)
		{
			if (m_hAPICall != 0) {
				waiting.Remove(m_hAPICall);
			}
			m_hAPICall = hAPICall.m_SteamAPICall;
			if (m_hAPICall != 0) {
				waiting[m_hAPICall] = this;
			}
		}

		internal static void Complete(SteamAPICall_t handle, T result)
		{
			CallResult<T> c;
			if (waiting.TryGetValue(handle.m_SteamAPICall, out c)) {
				waiting.Remove(handle.m_SteamAPICall);
				c.m_hAPICall = 0;
				c.m_Func(result, false);
			}
		}
	}
}
