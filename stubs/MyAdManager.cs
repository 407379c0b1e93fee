// Stand-in for the ad service (banner and interstitial ads): no network; it loads the units that
// UI_Controller names, shows an interstitial only when one is loaded, and prints "ad: ..." for
// what it shows.
using UnityEngine;

public class MyAdManager
{
	public static MyAdManager Instace = new MyAdManager ();
	string banner, interstitial;

	public void Init () { }

	public void LoadBanner () => banner = UI_Controller.BannerAdId;

	public void ShowBanner ()
	{
		if (banner != null)
			Debug.Log ("ad: banner " + banner);
	}

	public void LoadInterstitial () => interstitial = UI_Controller.IntertitialAdId;

	public void ShowInterstitial ()
	{
		if (interstitial == null)
			return;
		Debug.Log ("ad: interstitial " + interstitial);
		interstitial = null;
	}
}
