// Stand-in for Unity Ads: an ad is ready once the service is initialized, and showing one prints a line.
using System;

namespace UnityEngine.Advertisements {

	public static class Advertisement {
		static bool initialized;

		public static void Initialize(string gameId, bool testMode) {
			initialized = true;
		}

		public static bool IsReady() {
			return initialized;
		}

		public static void Show() {
			Console.WriteLine("Unity ad shown");
		}
	}
}
