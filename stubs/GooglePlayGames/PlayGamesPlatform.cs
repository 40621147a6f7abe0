// Stand-in for Google Play Games: activating it makes it the Social platform; its local player signs
// in at once, and scores and unlocked achievements are kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static bool DebugLogEnabled;
		static readonly PlayGamesPlatform instance = new PlayGamesPlatform();
		readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		readonly HashSet<string> achievements = new HashSet<string>();
		string defaultLeaderboard;

		public static PlayGamesPlatform Activate() {
			Social.Active = instance;
			return instance;
		}

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			callback(true);
		}

		public void SignOut() {
			authenticated = false;
		}

		public void SetDefaultLeaderboardForUI(string board) {
			defaultLeaderboard = board;
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			scores[board] = score;
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			if (progress >= 100 && achievements.Add(achievementID)) Console.WriteLine("Achievement unlocked: " + achievementID);
			callback(true);
		}

		/// <summary>
		/// Only prints the last score reported to the default board, unlike Google Play Games,
		/// which opens its leaderboard screen.
		/// </summary>
		public void ShowLeaderboardUI() {
			scores.TryGetValue(defaultLeaderboard, out var score);
			Console.WriteLine("Leaderboard " + defaultLeaderboard + ": " + score);
		}

		public void ShowAchievementsUI() {
			Console.WriteLine("Achievements: " + string.Join(", ", achievements));
		}
	}
}

namespace GooglePlayGames.BasicApi {
}

namespace GooglePlayGames.BasicApi.Multiplayer {
}
