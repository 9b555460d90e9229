// Stand-in for Unity's engine: Application, SceneManager, Resources, RuntimePlatform, SystemLanguage, QualitySettings.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		IPhonePlayer = 8,
		Android = 11,
	}

	public enum SystemLanguage
	{
		English = 10, French = 14, German = 15, Italian = 21, Spanish = 34,
	}

	public static class Application
	{
		internal static string s_PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-data");
		internal static string s_LoadedLevelName = "";

		public static string persistentDataPath { get { return s_PersistentDataPath; } }
		/// <summary>
		/// Fixed values: always Android, English and outside the editor, where Unity reports the
		/// real device, language and editor state.
		/// </summary>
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
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Host.RequestScene(sceneName); }
	}
}
