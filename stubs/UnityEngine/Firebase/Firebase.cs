// Stand-in for the Firebase Unity SDK (Analytics): events are logged to the console and go nowhere.
using UnityEngine;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public const string EventLogin = "login";

		public static void LogEvent(string name) => Debug.Log("[Firebase] " + name);
	}
}
