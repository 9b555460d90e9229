// Stand-in for Unity's engine: immediate-mode GUI (labels kept for the host, nothing drawn), TextAnchor, ScriptableObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft = 0,
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		public GUIStyleState normal { get; } = new GUIStyleState();
		public TextAnchor alignment { get; set; }
		public int fontSize { get; set; }
	}

	public static class GUI
	{
		// texts of the labels drawn by OnGUI this frame (host side; cleared before each OnGUI pass)
		public static readonly List<string> LastLabels = new List<string>();

		public static void Label(Rect position, string text, GUIStyle style) { LastLabels.Add(text); }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}
}
