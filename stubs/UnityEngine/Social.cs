// Stand-in for Unity's social API: Social passes each call to its Active platform, which before any
// other platform is activated is one whose user is not signed in.
using System;

namespace UnityEngine.SocialPlatforms {

	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}
}

namespace UnityEngine {
	using UnityEngine.SocialPlatforms;

	public static class Social {
		public static ISocialPlatform Active = new SignedOut();

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Active.ReportScore(score, board, callback);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ShowLeaderboardUI() {
			Active.ShowLeaderboardUI();
		}

		public static void ShowAchievementsUI() {
			Active.ShowAchievementsUI();
		}

		/// <summary>No platform: its user cannot sign in and nothing is reported.</summary>
		class SignedOut : ISocialPlatform, ILocalUser {
			public ILocalUser localUser { get { return this; } }
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { callback(false); }
			public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
			public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
			public void ShowLeaderboardUI() { }
			public void ShowAchievementsUI() { }
		}
	}
}
