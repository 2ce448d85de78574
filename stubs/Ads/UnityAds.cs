// Stand-in for the Unity Ads plug-in (namespace UnityEngine.Advertisements): a video is always ready and shows
// nothing but a line on the console; the game grants its reward itself (GameMain.addMovieAd).
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		/// <summary>
		/// Real Unity Ads answers false until an ad has loaded.
		/// </summary>
		public static bool IsReady() { return true; }

		public static void Show() { Console.WriteLine("[ad] video"); }
	}
}
