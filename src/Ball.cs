/*
 * A thrown ball turns its collider on only while moving downward, so it can score on the way down
 * only. At y below -50 after falling, a combo of two or more goals adds 2.5 per goal to
 * Global_FT.boom_count, capped at 100, and the ball is destroyed a second later.
 */
using UnityEngine;

public class Ball : MonoBehaviour {
	public GameObject BallSprite;
	public int combo_count;

	private	bool	bFalling;
	private	bool	bComboDisp;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (rigidbody.velocity.y<0) {
			collider.enabled=true;
			
			if (!bFalling) {
				bFalling=true;
				// The sprite moves to z -15 once, at the first downward frame.
				BallSprite.transform.position=new Vector3(BallSprite.transform.position.x, BallSprite.transform.position.y, -15);
			}
		}
		else {
			collider.enabled=false;
		}
		
		if (this.transform.position.y<-50f) {
			if (bFalling) {
				// bComboDisp keeps the bonus from repeating during the one second before
				// destruction. Example: combo 3 adds 7.5.
				if (combo_count>1 && !bComboDisp) {
					bComboDisp = true;
					
					Global_FT.boom_count += 2.5f * combo_count ;
					
					if (Global_FT.boom_count>=100) {
						Global_FT.boom_count = 100;
						GameObject.Find("BoomBtn").transform.position = new Vector3(129f, -70f, -35f);
					}
					Debug.Log("Global_FT.boom_count=" + Global_FT.boom_count);
					
					
					GameObject.Find("GameManager").GetComponent<GameManager_FT>().DispCombo(combo_count);
				}
				
				
				Destroy(this.gameObject, 1.0f);
				
			}
		}
	}
	
	public void BallGoalIn(){
		combo_count++;
		Debug.Log("combo_count=" + combo_count);
	}
}
