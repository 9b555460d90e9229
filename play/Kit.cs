using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small helpers the scene builders share: named objects, texts, buttons and screens.
/// </summary>
public static class Kit
{
	public static GameObject Object(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		return go;
	}

	public static T Add<T>(string name, Transform parent) where T : Component
	{
		return Object(name, parent).AddComponent<T>();
	}

	public static Text Text(string name, Transform parent, string text = "")
	{
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	public static Button Button(string name, Transform parent, UnityAction onClick)
	{
		Button b = Add<Button>(name, parent);
		if (onClick != null)
			b.onClick.AddListener(onClick);
		return b;
	}

	/// <summary>
	/// A screen of the UI controller: a panel object under the canvas, put in the controller's slot for its id.
	/// </summary>
	public static T Screen<T>(UIGameplayController ui, int id, string name) where T : Panel
	{
		T panel = Add<T>(name, ui.transform);
		while (ui.Screens.Count <= id)
			ui.Screens.Add(null);
		ui.Screens[id] = panel;
		return panel;
	}

	/// <summary>
	/// A blank placeholder clip of the given length: there is no audio.
	/// </summary>
	public static AudioClip Clip(float length = 0.5f)
	{
		AudioClip clip = new AudioClip();
		clip.length = length;
		return clip;
	}
}
