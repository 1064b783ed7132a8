// Stand-in for the IGAWorks (Adbrix) Android plug-in: analytics calls are logged to the console and go nowhere.
using UnityEngine;

namespace IgaworksUnityAOS
{
	public static class IgaworksUnityPluginAOS
	{
		public static class Adbrix
		{
			public enum Currency { KR_KRW, US_USD, JP_JPY }

			public static void firstTimeExperience(string name) => Debug.Log("[Adbrix] firstTimeExperience " + name);
			public static void retention(string name) => Debug.Log("[Adbrix] retention " + name);
			public static void purchase(string orderId, string productId, string productName, double price, int quantity, Currency currency, string category) =>
				Debug.Log(string.Format("[Adbrix] purchase {0} {1} {2} {3}", orderId, productId, price, currency));
		}
	}
}
