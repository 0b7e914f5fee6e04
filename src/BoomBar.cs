using UnityEngine;

public class BoomBar : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Bar width follows the meter: 50 gives x-scale 5, and full gives 10.
		this.transform.localScale = new Vector3(Global_FT.boom_count/100f * 10f, 10f, 1);
	}
}
