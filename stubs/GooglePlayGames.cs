// Stand-in for the games service (GooglePlayGames): Activate makes it the platform behind the
// engine's Social. Sign-in answers signedIn (true unless a test's own call sets it false);
// achievements and scores are kept in reported, printed, and answered with success (an achievement
// on the next frame, as the service's answers come after the call); the UI calls print what they
// would show.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
		public static bool signedIn = true;

		/// <summary>Every achievement and score reported, in order.</summary>
		public List<string> reported = new List<string>();

		public static void Activate() { Social.Active = Instance; }

		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback)
		{
			Console.WriteLine("games service: sign-in " + (signedIn ? "succeeded" : "failed"));
			callback(signedIn);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			reported.Add(achievementID);
			Console.WriteLine("games service: achievement " + achievementID + " " + progress + "%");
			EngineHost.later(() => callback(true));
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			reported.Add(board + " " + score);
			Console.WriteLine("games service: score " + score + " on " + board);
			callback(true);
		}

		public void ShowAchievementsUI() { Console.WriteLine("games service: shows the achievements"); }
		public void ShowLeaderboardUI(string board) { Console.WriteLine("games service: shows the leaderboard " + board); }
	}
}
