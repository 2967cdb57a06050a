// Plain stand-in for the AdMob interstitial service: it records and prints each request and shows nothing.
using UnityEngine;

public class AdmobAd
{
	static AdmobAd instance;

	public string adUnitId;

	public int interstitialRequests;

	public static AdmobAd Instance()
	{
		if (instance == null)
			instance = new AdmobAd();
		return instance;
	}

	public void Init(string adUnitId)
	{
		this.adUnitId = adUnitId;
	}

	public void LoadInterstitialAd()
	{
		interstitialRequests++;
		Debug.Log("AdmobAd: interstitial requested for " + adUnitId);
	}
}
