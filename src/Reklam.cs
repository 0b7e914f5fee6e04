using UnityEngine;

public class Reklam : MonoBehaviour
{

	AdmobVNTIS_Banner_Advanced adBanner;
	// Use this for initialization
	void Start ()
	{
		adBanner = this.GetComponent<AdmobVNTIS_Banner_Advanced> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Checked every frame, so a hidden banner is shown again.
		if (!adBanner.isBannerVisible ()) {
			//show bannerview
			adBanner.showAdview ();
		}
	}
}
