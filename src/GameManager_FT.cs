using UnityEngine;

public class GameManager_FT : MonoBehaviour {
	
	// Each load of the scene starts a fresh round, so the reset button begins a new game.
	void Awake () {
		Global_FT.GameScore = 0;
		Global_FT.boom_count = 0f;
		Global_FT.time_game = 120f;
		Global_FT.time_wide = Global_FT.time_slow = Global_FT.time_super = Global_FT.time_superbg = 0f;
		Global_FT.index_superbg = 0;
		Global_FT.bWideState = Global_FT.bSlowState = Global_FT.bSuperState = false;
		Global_FT.BoardCount_Wide = Global_FT.BoardCount_Slow = Global_FT.BoardCount_Time = Global_FT.BoardCount_Super = 0;
	}
	
	// Update is called once per frame
	void Update () {
		Global_FT.time_game -= Time.deltaTime;
		if (Global_FT.time_game<0) Global_FT.time_game = 0;
		
		if (RunsOut(ref Global_FT.time_wide)) {
			Global_FT.bWideState = false;
			
			GameObject[]	objlist = GameObject.FindGameObjectsWithTag("Rim");
			for (int i=0;i<objlist.Length;i++) {
				objlist[i].SendMessage("OnBecomeNormal", SendMessageOptions.DontRequireReceiver);
			}
		}
		if (RunsOut(ref Global_FT.time_slow)) {
			Global_FT.bSlowState = false;
			
			// Stop then start, so Start_BGM picks the normal clip again.
			GameObject.Find("BGM").GetComponent<BGM_FT>().Stop_BGM();
			GameObject.Find("BGM").GetComponent<BGM_FT>().Start_BGM();
		}
		if (RunsOut(ref Global_FT.time_super)) {
			Global_FT.bSuperState = false;
		}
	}
	
	// Counts a power-up's time down; true on the frame it runs out.
	static bool RunsOut(ref float time) {
		if (time<=0) return false;
		time -= Time.deltaTime;
		if (time>0) return false;
		time = 0;
		return true;
	}
	
	// Shows the combo on its digit sprite, as Board.GoalIn shows the score.
	public void DispCombo(int combo) {
		GameObject.Find("Combo_Number").GetComponent<tk2dSpriteAnimator>().Play(Mathf.Clamp(combo, 0, 9)+"");
	}
}
