// Stands in for the ad service: an interstitial that is ready unless one was shown within the
// last second, as if the next were still loading. Showing one prints "ad: shown".
using System;

namespace UnityEngine.Advertisements {

	public static class Advertisement {
		const float LoadSeconds = 1;
		static float readyAt;

		public static bool IsReady(){
			return Time.time >= readyAt;
		}

		public static void Show(){
			Console.WriteLine("ad: shown");
			readyAt = Time.time + LoadSeconds;
		}
	}
}
