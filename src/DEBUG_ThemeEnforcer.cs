/*
 * Makes ThemeManager show the configured theme index instantly at scene start.
 */
using UnityEngine;

public class DEBUG_ThemeEnforcer : MonoBehaviour {
	public int Theme;

	void Start () {
		ThemeManager.Instance.ShowThemeInstantly (Theme);
	}
	
	void Update () {
	
	}
}
