// Stand-in for the StartApp ad SDK's StartAppWrapper: no ad is ever shown; a request is only logged.
using UnityEngine;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static void loadAd()
		{
			Debug.Log("StartApp: an ad was asked for; no ad is shown");
		}

		// false: no ad took the Back press, so the caller handles it
		public static bool onBackPressed(string gameObjectName)
		{
			return false;
		}
	}
}
