// Stand-ins for the outside packages that the scripts use: ControlFreak2's input hands keys and
// axes on to the stand-in Input; the StartApp ad SDK shows no ads and keeps what it was asked;
// CandyCoded.HapticFeedback and UnityStandardAssets.ImageEffects are named, and nothing is called.
using UnityEngine;

namespace ControlFreak2
{
	public static class CF2Input
	{
		public static bool GetKeyDown(KeyCode key) => Input.GetKeyDown(key);
		public static bool GetKeyUp(KeyCode key) => Input.GetKeyUp(key);
		public static float GetAxis(string axisName) => Input.GetAxis(axisName);
	}
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static int inits, splashes, adsLoaded, adsShown;
		public static bool? consent;

		public static void init() => inits++;
		public static void showSplash() => splashes++;
		public static void loadAd() => adsLoaded++;
		public static void showAd() => adsShown++;
		public static void setUserConsent(bool given) => consent = given;

		/// <summary>Shows no exit ad, so the back press is never taken.</summary>
		public static bool onBackPressed(string gameObjectName) => false;

		internal static void Reset()
		{
			inits = splashes = adsLoaded = adsShown = 0;
			consent = null;
		}
	}
}

namespace CandyCoded.HapticFeedback
{
	class Named { }
}

namespace UnityStandardAssets.ImageEffects
{
	class Named { }
}
