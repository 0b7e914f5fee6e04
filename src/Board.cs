/*
 * Moves one board sideways in a lane chosen by boardIndex and wraps it past x ±180. On each wrap a
 * Normal board may become an event board (Wide, Slow, Time or Super), with the number of event
 * boards of each type held in shared Global_FT counters. The counter rises when the type is
 * assigned and falls when the board turns Normal again, either on a goal or on the next wrap.
 * GoalIn adds 100 points, redraws five score digits and, 0.1 s later, applies the type's effect.
 */
using UnityEngine;
using System.Collections;

public class Board : MonoBehaviour {
	public enum	BoardType {Normal, Wide, Slow, Time, Super};
	
	public BoardType		boardType;
	public int				boardIndex;
	
	public tk2dSpriteAnimator	board_tk2dSprite;
	public float				speed = 100f;
	public float				speed_level_top = 1f;
	public float				speed_level_mid = 2f;
	public float				speed_level_bottom = 3f;
	
	// Use this for initialization
	void Start () {
		boardType=BoardType.Normal;
		board_tk2dSprite=gameObject.GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Slow mode halves the base speed for every board at once.
		if (Global_FT.bSlowState) {
			speed = 50f;
		} else {
			speed = 100f;
		}

		// 보드 Top, Bottom 움직이기
		if (boardIndex==0) {
			// Speed per second is speed × level / 5: 20 units for the top lane, 40 for the middle
			// and 60 for the bottom, all halved in slow mode. Example: 100 × 0.02 s × 1 / 5 = 0.4
			// units in one frame.
			float v = speed;
			v*=Time.deltaTime * speed_level_top / 5f;
			
			this.transform.Translate(v, 0, 0);
		} else if (boardIndex==1) {
			float v = speed;
			v*=Time.deltaTime * speed_level_mid / 5f;
			
			this.transform.Translate(-v, 0, 0);
		} else if (boardIndex==2) {
			float v = speed;
			v*=Time.deltaTime * speed_level_bottom / 5f;
			
			this.transform.Translate(v, 0, 0);
		}
		
		// 보드 외각 선을 넘어갈때 위치 조정 & 이벤트 보트 판단
		if (boardIndex==0) {
			if (this.transform.position.x>180) {
				// The board reappears at a random x between -180 and -170, so the boards in a lane
				// do not stay evenly spaced.
				this.transform.position=new Vector3(Random.Range(-180f, -170f), this.transform.position.y, this.transform.position.z);
				isEventBoard();
			}
		}
		else if (boardIndex==1) {
			if (this.transform.position.x<-180) {
				this.transform.position=new Vector3(Random.Range(170f, 180f), this.transform.position.y, this.transform.position.z);
				isEventBoard();
			}
		}
		else if (boardIndex==2) {
			if (this.transform.position.x>180) {
				this.transform.position=new Vector3(Random.Range(-180f, -170f), this.transform.position.y, this.transform.position.z);
				isEventBoard();
			}
		}
	}
	
	private	void isEventBoard () {
		// An event board that wraps without a goal reverts and frees its slot in the type counter.
		if (boardType!=BoardType.Normal){
			SetToNormalBoard();
			return;
		}
		
		// A roll of 0–4 gives Wide, 5–9 Slow, 10–14 Time and 15 Super. A roll of 16–99, or one
		// whose type is already at its cap of 2 (1 for Super), leaves the board Normal.
		int	r = Random.Range(0,100);
		
		if (r<5) {
			if (Global_FT.BoardCount_Wide<2) {
				boardType=BoardType.Wide;
				Global_FT.BoardCount_Wide++;
				board_tk2dSprite.Play("Wide");
			}
		}
		else if (r<10) {
			if (Global_FT.BoardCount_Slow<2) {
				boardType=BoardType.Slow;
				Global_FT.BoardCount_Slow++;
				board_tk2dSprite.Play("Slow");
			}			
		}
		else if (r<15) {
			if (Global_FT.BoardCount_Time<2) {
				boardType=BoardType.Time;
				Global_FT.BoardCount_Time++;
				board_tk2dSprite.Play("+Time");
			}			
		}
		else if (r<16) {
			if (Global_FT.BoardCount_Super<1) {
				boardType=BoardType.Super;
				Global_FT.BoardCount_Super++;
				board_tk2dSprite.Play("Super");
			}			
		}
	}
	
	public void GoalIn()
	{
		// Callbacks on the animator are cleared before the goal animation, so none fires when it
		// ends.
		board_tk2dSprite.AnimationCompleted = null;
		board_tk2dSprite.AnimationEventTriggered = null;
		board_tk2dSprite.Play("Goal");
		Global_FT.GameScore += 100;
		
		// Digits of the score, ones first: 12345 gives 5, 4, 3, 2, 1. Above 99999 only the last
		// five digits show. Each digit names an animation clip "0" to "9".
		int	num = Mathf.Clamp(Global_FT.GameScore%10, 0, 9);
		int	num_10 = Mathf.Clamp((Global_FT.GameScore/10)%10, 0, 9);
		int	num_100 = Mathf.Clamp((Global_FT.GameScore/100)%10, 0, 9);
		int	num_1000 = Mathf.Clamp((Global_FT.GameScore/1000)%10, 0, 9);
		int	num_10000 = Mathf.Clamp((Global_FT.GameScore/10000)%10, 0, 9);
		
		GameObject.Find("Score_Number1").GetComponent<tk2dSpriteAnimator>().Play(num+"");
		GameObject.Find("Score_Number10").GetComponent<tk2dSpriteAnimator>().Play(num_10+"");
		GameObject.Find("Score_Number100").GetComponent<tk2dSpriteAnimator>().Play(num_100+"");
		GameObject.Find("Score_Number1000").GetComponent<tk2dSpriteAnimator>().Play(num_1000+"");
		GameObject.Find("Score_Number10000").GetComponent<tk2dSpriteAnimator>().Play(num_10000+"");
  
		// The effect and the reset to Normal run 0.1 s after the goal, inside the coroutine.
		StartCoroutine(	waitforsec_goalin(0.1f));
	}
	
	public	IEnumerator waitforsec_goalin(float delay)
    {
		yield return new WaitForSeconds(delay);

		if (boardType==BoardType.Wide) {
			Global_FT.BoardCount_Wide--;
			Global_FT.time_wide=10f;
			Global_FT.bWideState = true;
			
			GameObject[]	objlist = GameObject.FindGameObjectsWithTag("Rim");
			for (int i=0;i<objlist.Length;i++) {
				// DontRequireReceiver skips Rim objects that have no OnBecomeWide handler instead
				// of raising an error.
				objlist[i].SendMessage("OnBecomeWide", SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (boardType==BoardType.Slow) {
			Global_FT.BoardCount_Slow--;
			// time_slow is set before the music restarts, so Start_BGM picks the slow clip.
			Global_FT.time_slow=10f;
			Global_FT.bSlowState = true;
			
			GameObject.Find("BGM").GetComponent<BGM_FT>().Stop_BGM();
			GameObject.Find("BGM").GetComponent<BGM_FT>().Start_BGM();
		}
		else if (boardType==BoardType.Time) {
			Global_FT.BoardCount_Time--;
			Global_FT.PlayClip("timeget");
			// The added time is capped at 120 s. Example: 110 + 20 = 130, which becomes 120.
			Global_FT.time_game += 20f;
			
			if (Global_FT.time_game>120f)
				Global_FT.time_game=120f;
		}
		else if (boardType==BoardType.Super) {
			Global_FT.BoardCount_Super--;
			Global_FT.time_super=10f;
			Global_FT.time_superbg = 0.1f;
			Global_FT.index_superbg = 0;
			
			Global_FT.bSuperState = true;
		}

		boardType = BoardType.Normal;
		board_tk2dSprite.AnimationCompleted = null;
		board_tk2dSprite.AnimationEventTriggered = null;
		if (board_tk2dSprite.Playing) board_tk2dSprite.Stop();
		board_tk2dSprite.Play ("Normal");

	}
	
	private void SetToNormalBoard()
	{
		// Each decrement matches the increment made when isEventBoard assigned the type, so the
		// counters track the event boards that are live.
		if (boardType==BoardType.Wide) {
			Global_FT.BoardCount_Wide--;
		}
		else if (boardType==BoardType.Slow) {
			Global_FT.BoardCount_Slow--;
		}
		else if (boardType==BoardType.Time) {
			Global_FT.BoardCount_Time--;
		}
		else if (boardType==BoardType.Super) {
			Global_FT.BoardCount_Super--;
		}
		
		boardType=BoardType.Normal;
		board_tk2dSprite.AnimationCompleted = null;
		board_tk2dSprite.AnimationEventTriggered = null;
		if (board_tk2dSprite.Playing) board_tk2dSprite.Stop();
		board_tk2dSprite.Play ("Normal");
	}
}
