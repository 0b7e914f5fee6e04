using UnityEngine;

public class TimeBar : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Width is 10 at 120 seconds left, so 60 seconds gives 5.
		transform.localScale = new Vector3( Global_FT.time_game / 120.0f * 10.0f, 10, 1 );

	}
}
