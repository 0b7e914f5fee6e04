// Stand-in for the AdMob ad plug-in, an ad service that is not rebuilt: no ad is fetched. A
// requested interstitial is loaded on the next frame; showing an ad prints a line, and showing the
// interstitial uses it up.
using UnityEngine;

public class AdmobVNTIS_Interstitial : MonoBehaviour {
	bool requested, loaded;
	public int shown;

	public void loadInterstitial () { requested = true; }
	public bool isInterstitialLoaded () { return loaded; }

	public void displayInterstitial () {
		loaded = false;
		shown++;
		System.Console.WriteLine("ad: interstitial shown");
	}

	void Update () {
		loaded |= requested;
		requested = false;
	}
}

public class AdmobVNTIS_Banner_Advanced : MonoBehaviour {
	bool visible;

	public void showAdview () {
		visible = true;
		System.Console.WriteLine("ad: banner shown");
	}

	public bool isBannerVisible () { return visible; }
}
