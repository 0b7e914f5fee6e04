using UnityEngine;

public class LoadAd : MonoBehaviour
{
	private AdmobVNTIS_Interstitial adInterstitial;
	
	// Use this for initialization
	void Start()
	{
	adInterstitial = GameObject.FindGameObjectWithTag( "admob" ).GetComponent<AdmobVNTIS_Interstitial>();
		
		//show interstitial if already loaded
	if (adInterstitial.isInterstitialLoaded()) {
		adInterstitial.displayInterstitial();
	}
	}
}
