// Stand-in for Firebase: its dependencies are always available, and enabling analytics prints a line.
using System;
using System.Threading.Tasks;

namespace Firebase {

	public enum DependencyStatus { Available, UnavailableOther }

	public static class FirebaseApp {
		public static Task<DependencyStatus> CheckAndFixDependenciesAsync() {
			return Task.FromResult(DependencyStatus.Available);
		}
	}
}

namespace Firebase.Analytics {

	public static class FirebaseAnalytics {
		public static void SetAnalyticsCollectionEnabled(bool enabled) {
			Console.WriteLine("Analytics collection enabled: " + enabled);
		}
	}
}
