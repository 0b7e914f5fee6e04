// Small working replacement for the iTween library: ValueTo with from, to, time, onupdate and the
// linear ease, which is all the scripts use.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Hashtable args;
	float elapsed;

	public static void ValueTo (GameObject target, Hashtable args) {
		target.AddComponent<iTween>().args = args;
	}

	// Sends onupdate the eased value each frame, and "to" once "time" has passed.
	void Update () {
		float from = (float)args["from"], to = (float)args["to"], time = (float)args["time"];
		elapsed += Time.deltaTime;
		float part = elapsed < time ? elapsed / time : 1f;
		gameObject.SendMessage((string)args["onupdate"], from + (to - from) * part);
		if (part >= 1f) Destroy(this);
	}
}
