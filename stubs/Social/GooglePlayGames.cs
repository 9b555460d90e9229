// Stand-in for the Google Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi): activation makes a local platform the active one.
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder EnableSavedGames() { return this; }

			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		public static bool DebugLogEnabled { get; set; }

		/// <summary>
		/// Ignores the configuration and creates no instance, unlike the plug-in, which builds its
		/// platform from it.
		/// </summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			Debug.Log("PlayGamesPlatform: initialized");
		}

		public static PlayGamesPlatform Activate()
		{
			PlayGamesPlatform platform = Social.Active as PlayGamesPlatform ?? new PlayGamesPlatform();
			Social.Active = platform;
			return platform;
		}
	}
}
