// Stand-in for the Tapjoy plug-in's handler (offerwall of free stars): there is no offerwall here, so nothing is shown and no reward comes.
using UnityEngine;

public class TapJoyHandler : MonoBehaviour
{
	public void ShowOfferwall()
	{
		Debug.Log("[Tapjoy] offerwall not available");
	}
}
