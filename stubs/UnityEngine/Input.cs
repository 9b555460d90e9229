// Stand-in for Unity's engine: Input, KeyCode, Screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static bool s_Held, s_LastHeld, s_Down, s_Up;
		static Vector3 s_MousePosition;
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_LastKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return s_MousePosition; } }
		/// <summary>
		/// Only button 0 is tracked, so buttons 1 and 2 always read false here, unlike Unity, which
		/// reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && s_Held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }
		public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }

		// host side: state held from the next frame on, until set again
		public static void SetMouse(bool held, Vector3 position)
		{
			s_Held = held;
			s_MousePosition = position;
		}

		public static void SetKeys(params KeyCode[] keys)
		{
			s_Keys.Clear();
			foreach (KeyCode k in keys) s_Keys.Add(k);
		}

		internal static void BeginFrame()
		{
			s_Down = s_Held && !s_LastHeld;
			s_Up = !s_Held && s_LastHeld;
			s_LastHeld = s_Held;
			s_KeysDown.Clear();
			s_KeysUp.Clear();
			foreach (KeyCode k in s_Keys) if (!s_LastKeys.Contains(k)) s_KeysDown.Add(k);
			foreach (KeyCode k in s_LastKeys) if (!s_Keys.Contains(k)) s_KeysUp.Add(k);
			s_LastKeys.Clear();
			s_LastKeys.UnionWith(s_Keys);
		}

		internal static void Reset()
		{
			s_Held = s_LastHeld = s_Down = s_Up = false;
			s_MousePosition = Vector3.zero;
			s_Keys.Clear();
			s_LastKeys.Clear();
			s_KeysDown.Clear();
			s_KeysUp.Clear();
		}
	}

	public enum KeyCode
	{
		Escape = 27,
		Keypad1 = 257,
		Keypad5 = 261,
		Keypad7 = 263,
		Keypad8 = 264,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		LeftShift = 304,
		I = 105,
		K = 107,
		L = 108,
		N = 110,
		S = 115,
		V = 118,
	}

	public static class Screen
	{
		static int s_Width = 1080;
		static int s_Height = 1920;

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }

		/// <summary>
		/// The fullscreen argument is ignored, unlike Unity, which also switches fullscreen mode.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width;
			s_Height = height;
		}
	}
}
