/*
 * On start, loads the tutorial mission scene unless PlayerPrefs records "TutoDone" as 1, and sets
 * GameConstants.InTutorial to match.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
public class BackgroundSceneLoader : MonoBehaviour {
	public AsyncOperation m_SceneLoading;
	public Text m_ProgressDisplayer;
	public bool AllowSceneActivation;
	void Start()
	{
		// A missing key reads as -1, so a first launch goes to the tutorial; so does any stored
		// value other than 1.
		if (PlayerPrefs.GetInt ("TutoDone", -1) != 1) {
			GameConstants.InTutorial = true;
			// Google Analytics is called only when its instance exists, while Unity Analytics is
			// always called.
			if(GoogleAnalyticsV3.instance != null) GoogleAnalyticsV3.instance.LogEvent("Tuto", "Starting Tuto", string.Empty, 1);
			UnityEngine.Analytics.Analytics.CustomEvent ("Starting Tuto", new Dictionary<string, object> ());
			SceneManager.LoadScene ("Gameplay_Mission",LoadSceneMode.Single);
		} else {
			GameConstants.InTutorial = false;
			SceneManager.LoadScene ("Gameplay_Seamless",LoadSceneMode.Single);
		}
	}
	void Update () {
	}
}
