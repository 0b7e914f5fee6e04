using UnityEngine;

public class AdmobClick : MonoBehaviour
{
	private AdmobVNTIS_Interstitial adInterstitial;
	
	// Use this for initialization
	void Start ()
	{
		adInterstitial = GameObject.FindGameObjectWithTag ("admob").GetComponent<AdmobVNTIS_Interstitial> ();
	}

	
	// Update is called once per frame
	void Update ()
	{
		//load interstitial if not loaded yet
		if (!adInterstitial.isInterstitialLoaded ()) {
			adInterstitial.loadInterstitial ();
		}
		
		foreach (Touch touch in Input.touches) {
			// Only a touch that begins on this texture opens the ad, and only after it has loaded.
			if (guiTexture.HitTest (touch.position) && touch.phase == TouchPhase.Began && adInterstitial.isInterstitialLoaded()
					) {
				adInterstitial.displayInterstitial ();
				System.GC.Collect ();
			}
		}
	}
	
}
