// Stand-in for Google Play Games and UnityEngine's Social API: sign-in succeeds, reported scores
// are kept per leaderboard, the leaderboard UI only logs. No Google service is reached.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore (long score, string board, Action<bool> callback);
		void ShowLeaderboardUI ();
	}
}

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>
		/// In this stub Active stays null until PlayGamesPlatform.Activate sets it, so localUser
		/// and the calls below throw NullReferenceException before that; Unity's Social.Active
		/// falls back to a default platform instead.
		/// </summary>
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore (long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowLeaderboardUI () { Active.ShowLeaderboardUI(); }
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		class User : ILocalUser
		{
			public bool authenticated { get; set; }
			public void Authenticate (Action<bool> callback)
			{
				authenticated = true;
				callback(true);
			}
		}

		public static PlayGamesPlatform Instance { get; private set; }

		/// <summary>
		/// Stand-in only: the last score reported to each leaderboard.
		/// </summary>
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		User user = new User();

		public static PlayGamesPlatform Activate ()
		{
			if (Instance == null) Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return user; } }

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			scores[board] = score;
			callback(true);
		}

		public void ShowLeaderboardUI () { Debug.Log("Leaderboard UI"); }
		public void ShowLeaderboardUI (string board) { Debug.Log("Leaderboard UI: " + board); }

		internal static void Reset ()
		{
			Instance = null;
			Social.Active = null;
		}
	}
}
