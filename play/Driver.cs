using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the player's commands, one a line, on the host's player loop (used by Program and the tests).
/// Prints only what the game logs, what "look" shows, and one "error: ..." line for a command it can't run.
/// </summary>
public static class Driver
{
	// Touch input as MovableObject.MobileControls reads it: a swipe is decided by the first frame whose
	// pointer moved past the dead zone (a few pixels); a release within 0.075 s, or without moving, is a tap;
	// a touch held still longer than m_HoldTimeForDash (1 s of real time) arms the dash, fired on release.
	const float SwipeLength = 300f;
	const int SwipeFrames = 3;
	const float DashHold = 1.2f;
	const int SettleFrames = 3;

	public static void Execute(string line)
	{
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		float seconds;
		Vector3 direction;
		switch (words[0])
		{
		case "wait":
			if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
				Error("usage: wait SECONDS");
			else
				Host.Run(seconds);
			break;
		case "swipe":
		case "dash":
			if (words.Length != 2 || !TryDirection(words[1], out direction))
				Error("usage: " + words[0] + " up|down|left|right");
			else
				Touch(direction, words[0] == "dash" ? DashHold : 0f);
			break;
		case "tap":
			Touch(Vector3.zero, 0f);
			break;
		case "key":
			Key(words);
			break;
		case "click":
			if (words.Length < 2)
				Error("usage: click NAME");
			else
				Click(line.Trim().Substring(words[0].Length).Trim());
			break;
		case "type":
			if (words.Length < 2)
				Error("usage: type NAME TEXT");
			else
			{
				string[] parts = line.Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
				Enter(parts[1], parts.Length > 2 ? parts[2].Trim() : "");
			}
			break;
		case "look":
			Look();
			break;
		case "quit":
			Application.Quit();
			break;
		default:
			Error("unknown command: " + words[0]);
			break;
		}
	}

	static void Error(string message)
	{
		Console.WriteLine("error: " + message);
	}

	static bool TryDirection(string name, out Vector3 direction)
	{
		// Screen directions (mousePosition has y up); the game maps them onto the board's skewed axes.
		switch (name)
		{
		case "up": direction = new Vector3(0, 1, 0); return true;
		case "down": direction = new Vector3(0, -1, 0); return true;
		case "left": direction = new Vector3(-1, 0, 0); return true;
		case "right": direction = new Vector3(1, 0, 0); return true;
		}
		direction = Vector3.zero;
		return false;
	}

	/// <summary>
	/// Button 0 down at the screen centre, held still for hold seconds, slid SwipeLength pixels along
	/// direction over a few frames (not at all for a tap), released; then a few frames so the move starts.
	/// </summary>
	static void Touch(Vector3 direction, float hold)
	{
		Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		Input.SetMouse(true, centre);
		Host.Frame();
		if (hold > 0)
			Host.Run(hold);
		Vector3 position = centre;
		if (direction != Vector3.zero)
		{
			for (int i = 1; i <= SwipeFrames; i++)
			{
				position = centre + direction * (SwipeLength * i / SwipeFrames);
				Input.SetMouse(true, position);
				Host.Frame();
			}
		}
		Input.SetMouse(false, position);
		Host.Frame();
		for (int i = 0; i < SettleFrames; i++)
			Host.Frame();
	}

	static void Key(string[] words)
	{
		KeyCode[] keys = new KeyCode[words.Length - 1];
		for (int i = 1; i < words.Length; i++)
		{
			if (!Enum.TryParse(words[i], false, out keys[i - 1]) || !Enum.IsDefined(typeof(KeyCode), keys[i - 1]))
			{
				Error("unknown key: " + words[i]);
				return;
			}
		}
		if (keys.Length == 0)
		{
			Error("usage: key NAME...");
			return;
		}
		Input.SetKeys(keys);
		Host.Frame();
		Input.SetKeys();
		Host.Frame();
	}

	static void Click(string name)
	{
		Use<Button>(name, "button", button => button.onClick.Invoke());
	}

	/// <summary>
	/// Finds the active control of that type named name and, when it is interactable and shown, uses it as a UI event.
	/// </summary>
	static void Use<T>(string name, string kind, Action<T> use) where T : Selectable
	{
		T control = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.name == name);
		if (control == null)
			Error("no active " + kind + " named " + name);
		else if (!control.interactable)
			Error(kind + " " + name + " is not interactable");
		else if (ScaledToZero(control.transform))
			Error(kind + " " + name + " is not shown");
		else
			Handle(() => use(control));
	}

	/// <summary>
	/// A control scaled to zero, itself or a parent, can't be touched.
	/// </summary>
	static bool ScaledToZero(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			if (t.localScale == Vector3.zero)
				return true;
		}
		return false;
	}

	/// <summary>
	/// UI events run from the event system's update: an exception is logged and the game goes on.
	/// </summary>
	static void Handle(System.Action uiEvent)
	{
		try
		{
			uiEvent();
		}
		catch (Exception e)
		{
			Debug.LogException(e, "a UI event");
		}
	}

	static void Enter(string name, string text)
	{
		Use<InputField>(name, "input field", field =>
		{
			field.text = text;
			field.onEndEdit.Invoke(text);
		});
	}

	static void Look()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName);
		if (UIGameplayController.Instance != null)
			Console.WriteLine("screen: " + UIGameplayController.Instance.CurrentlyDisplayedScreen);
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
			Console.WriteLine(text.gameObject.name + ": " + (text.text ?? "").Replace("\n", "\\n"));
		foreach (string label in GUI.LastLabels)
			Console.WriteLine("gui: " + label);
	}
}
