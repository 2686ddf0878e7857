// Stand-in for the Appodeal ad service's Unity API, with no network: an initialised ad type
// becomes ready when cached, and showing a ready ad writes its type and uses it up.
using System;

namespace AppodealAds.Unity.Api
{
	public static class Appodeal
	{
		static int types;
		static int ready;

		public static void setAutoCache (int adTypes, bool autoCache)
		{
		}

		public static void disableNetwork (string network)
		{
		}

		public static void initialize (string appKey, int adTypes)
		{
			types = adTypes;
		}

		public static void cache (int adTypes)
		{
			ready |= adTypes & types;
		}

		public static bool isLoaded (int adTypes)
		{
			return adTypes != 0 && (ready & adTypes) == adTypes;
		}

		public static bool show (int adTypes)
		{
			if (!isLoaded (adTypes)) {
				return false;
			}
			ready &= ~adTypes;
			Console.WriteLine ("Appodeal: showing ad type " + adTypes);
			return true;
		}

		public static void hide (int adTypes)
		{
		}
	}
}
