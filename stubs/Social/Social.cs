// Stand-in for Unity's social API (UnityEngine.SocialPlatforms, UnityEngine.Social): a local player that signs in; reported scores are kept and logged; showing the leaderboard is logged.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
	}

	public interface IAchievement
	{
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		void LoadScores(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		ILeaderboard CreateLeaderboard();
		void ShowLeaderboardUI();
	}

	public class Local : ISocialPlatform
	{
		sealed class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("Social: local player signed in");
				if (callback != null)
					callback(true);
			}
		}

		sealed class Leaderboard : ILeaderboard
		{
			public string id { get; set; }

			public void LoadScores(Action<bool> callback)
			{
				// Succeeds at once and loads nothing; Unity's leaderboard loads its scores before
				// calling back.
				if (callback != null)
					callback(true);
			}
		}

		readonly LocalUser user = new LocalUser();
		readonly List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();

		public ILocalUser localUser { get { return user; } }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			scores.Add(new KeyValuePair<string, long>(board, score));
			Debug.Log("Social: ReportScore " + score + " to " + board);
			if (callback != null)
				callback(true);
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			if (callback != null)
				callback(new IAchievement[0]);
		}

		public ILeaderboard CreateLeaderboard() { return new Leaderboard(); }

		public void ShowLeaderboardUI()
		{
			Debug.Log("Social: ShowLeaderboardUI");
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform active;

		static Social()
		{
			Host.Resetting += () => active = null;
		}

		public static ISocialPlatform Active
		{
			get { return active ?? (active = new Local()); }
			set { active = value; }
		}

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }

		public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }

		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}
