// Stands in for Unity's Input and KeyCode: the host sets the keys held, the axis values and the joystick names; a frame sees them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// Unity's key codes and values (a subset: the keys the game names, Shift+Tab of the Steam overlay, and the joystick buttons).
	public enum KeyCode
	{
		Tab = 9, Return = 13, Escape = 27, Space = 32,
		A = 97, D = 100, G = 103, L = 108, S = 115, T = 116, W = 119, Z = 122,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, LeftShift = 304,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
		JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
		JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
		JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();
		static HashSet<KeyCode> heldThisFrame = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static string[] joystickNames = new string[0];

		// ---- host side ----

		/// <summary>Sets the keys held from the next frame on (until set again).</summary>
		public static void SetKeys(params KeyCode[] keys)
		{
			held.Clear();
			held.UnionWith(keys);
		}

		/// <summary>Sets an axis by its Input Manager name; it keeps its value until set again or cleared.</summary>
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		public static void ClearAxes() { axes.Clear(); }

		public static void SetJoystickNames(params string[] names) { joystickNames = names; }

		internal static void Reset()
		{
			held.Clear();
			heldLastFrame.Clear();
			heldThisFrame.Clear();
			axes.Clear();
			joystickNames = new string[0];
		}

		// Frame start: down = held now but not in the last frame, up = the other way round.
		internal static void NextFrame()
		{
			heldLastFrame = heldThisFrame;
			heldThisFrame = new HashSet<KeyCode>(held);
		}

		// ---- game side ----

		public static bool GetKey(KeyCode key) { return heldThisFrame.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return heldThisFrame.Contains(key) && !heldLastFrame.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !heldThisFrame.Contains(key) && heldLastFrame.Contains(key); }

		public static bool anyKey { get { return heldThisFrame.Count > 0; } }
		public static bool anyKeyDown { get { return heldThisFrame.Any(k => !heldLastFrame.Contains(k)); } }

		// No smoothing: GetAxis is the raw value. "Horizontal"/"Vertical" follow the arrow keys and A/D, W/S unless the host set them.
		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }

		public static float GetAxisRaw(string axisName)
		{
			if (axes.TryGetValue(axisName, out float value))
				return value;
			if (axisName == "Horizontal")
				return KeyAxis(KeyCode.RightArrow, KeyCode.D) - KeyAxis(KeyCode.LeftArrow, KeyCode.A);
			if (axisName == "Vertical")
				return KeyAxis(KeyCode.UpArrow, KeyCode.W) - KeyAxis(KeyCode.DownArrow, KeyCode.S);
			return 0f;
		}

		static float KeyAxis(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1f : 0f; }

		public static string[] GetJoystickNames() { return (string[])joystickNames.Clone(); }
	}
}
