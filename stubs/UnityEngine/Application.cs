// Stand-in for Unity's engine: Application, SceneManager, Resources, RuntimePlatform, SystemLanguage, QualitySettings.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
	}

	public enum SystemLanguage
	{
		Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8,
		Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17,
		Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26,
		Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34,
		Swedish = 35, Thai = 36, Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41,
		Unknown = 42, Hungarian = 18,
	}

	public static class Application
	{
		internal static string s_PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-data");
		internal static string s_LoadedLevelName = "";

		public static string persistentDataPath { get { return s_PersistentDataPath; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static string bundleIdentifier = "com.example.game";
		public static string loadedLevelName { get { return s_LoadedLevelName; } }

		public static void LoadLevel(string name) { Host.RequestScene(name); }

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Host.SendToAll("OnApplicationFocus", false, true);
			PlayerPrefs.Save();
			Host.QuitRequested = true;
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return Host.LoadPrefab(path); }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1,
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Host.RequestScene(sceneName); }
	}
}
