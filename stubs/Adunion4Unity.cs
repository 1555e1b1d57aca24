// Stand-in for the ad SDK, not the SDK: it shows no ad and only logs the call.
using UnityEngine;

public class Adunion4Unity
{
	public static readonly Adunion4Unity Instance = new Adunion4Unity();

	public void showInterstitialAd(int place)
	{
		Debug.Log("ad: interstitial ad " + place + " (stand-in, none shown)");
	}
}
