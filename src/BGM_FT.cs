/*
 * Plays looping background music on the AudioSource of the object named "BGM" and picks the clip
 * from Resources by scene name and the slow-motion timer. Fades run through iTween.ValueTo, which
 * calls an update method by name with values falling from 0.5 to 0. Volume follows value ×
 * Global_FT.BGM_Volume until the value drops below 0.1, and then the music stops. bFadeDone makes
 * that stop happen once per fade. bStopForce lets a Stop_BGM call cut a running Faid_BGM fade
 * short.
 */
using UnityEngine;
using System.Collections;

public class BGM_FT : MonoBehaviour {
	public AudioSource		AudioSource_BGM;
	private	bool			bFadeDone;
	private	bool			bStopForce;
	
	void Awake() {
		
	}
	
	// Use this for initialization
	void Start () {
		GameObject[] objs = GameObject.FindGameObjectsWithTag("BGM");
		
		// Each instance destroys itself here while another BGM-tagged object exists, so the count
		// has dropped by the time a later Start checks.
		if (objs.Length > 1) {
			DestroyImmediate(this.gameObject);
			return;
		}
		AudioSource_BGM=GameObject.Find("BGM").GetComponent<AudioSource>();
		
		// Stop comes first because Start_BGM returns early while the source is playing, so calling
		// it alone would keep the old clip.
		Stop_BGM();
		Start_BGM();
	}
	
	public void Start_BGM(){
		AudioSource_BGM=GameObject.Find("BGM").GetComponent<AudioSource>();
		
		// Because of this early return, a clip switch needs Stop_BGM first, as Board does when
		// slow mode begins.
		if(AudioSource_BGM.isPlaying) {
			return;
		}
		
		if (GameObject.Find("BGM")!=null) {	
			if (Application.loadedLevelName=="_game_Throw") {	
				// Inside the throw scene a running slow timer selects the slow clip; every other
				// scene gets the intro clip.
				if (Global_FT.time_slow>0) {
					AudioClip	clip = Resources.Load("BGM/bgm-slow") as AudioClip;
					AudioSource_BGM.clip=clip;
				} else {
					AudioClip	clip = Resources.Load("BGM/bgm-normal") as AudioClip;
					AudioSource_BGM.clip=clip;
				}
			} else {
				AudioClip	clip = Resources.Load("BGM/bgm-intro-1") as AudioClip;
				AudioSource_BGM.clip=clip;
			}
			if (!AudioSource_BGM.isPlaying) {
				AudioSource_BGM.mute = false;
				// The base level of 0.5 matches the "from" value of the fades, so a fade starts at
				// the volume set here.
				AudioSource_BGM.volume = 0.5f * Global_FT.BGM_Volume;
				AudioSource_BGM.loop = true;
				
				AudioSource_BGM.Play();
			}
		}	}
	
	public void Start_BossBGM(){
		AudioSource_BGM=GameObject.Find("BGM").GetComponent<AudioSource>();
		
		if(AudioSource_BGM.isPlaying) {
			return;
		}
		
		if (GameObject.Find("BGM")!=null) {	
			AudioClip	clip = Resources.Load("BGM/boss_bgm") as AudioClip;
			AudioSource_BGM.clip=clip;
			
			if (!AudioSource_BGM.isPlaying) {
				AudioSource_BGM.mute = false;
				AudioSource_BGM.volume = 0.5f * Global_FT.BGM_Volume;
				AudioSource_BGM.loop = true;
				
				AudioSource_BGM.Play();
			}
		}	}
	
	public void Stop_BGM(){
		// The flag is set even when nothing plays, so the next updateValueto_Mute callback also
		// forces a stop.
		bStopForce = true;
		
		if(AudioSource_BGM.isPlaying) {
			AudioSource_BGM.mute = true;
			AudioSource_BGM.volume = 0f;
			AudioSource_BGM.Stop();
		}
	}
	
	public void Faid_BGM2(){
		if(AudioSource_BGM.isPlaying) {
			bFadeDone = false;
			Hashtable	arg = new Hashtable();
			// Ramps 0.5 to 0 over 1.5 s, scaled by BGM_Volume like Start_BGM.
			arg.Add("from", 0.5f);
			arg.Add("to", 0f);
			arg.Add("time", 1.5f);
			arg.Add("onupdate", "updateValueto_Mute2");
			arg.Add("easetype", "linear");
			iTween.ValueTo(gameObject, arg);
		}
	}
	
	private	void updateValueto_Mute2(float theValue){
		// A linear ramp from 0.5 to 0 over 1.5 s crosses 0.1 after 1.2 s, so the music stops there
		// instead of reaching silence.
		if (theValue<0.1) {
			if (!bFadeDone) {
				bFadeDone = true;
				
				AudioSource_BGM.mute = true;
				AudioSource_BGM.volume = 0f;
				AudioSource_BGM.Stop();
			}
		}
		else AudioSource_BGM.volume = theValue * Global_FT.BGM_Volume;
	}
	
	public void Faid_BGM(){
		bFadeDone = false;
		bStopForce = false;
		
		if(AudioSource_BGM.isPlaying) {
			Hashtable	arg = new Hashtable();
			arg.Add("from", 0.5f);
			arg.Add("to", 0f);
			arg.Add("time", 5f);
			arg.Add("onupdate", "updateValueto_Mute");
			arg.Add("easetype", "linear");
			iTween.ValueTo(gameObject, arg);
		}
	}
	
	private	void updateValueto_Mute(float theValue){
		
		// Faid_BGM clears this flag when it starts, so only a Stop_BGM call made during the 5 s
		// fade reaches this branch.
		if (bStopForce) {
			AudioSource_BGM.mute = true;
			AudioSource_BGM.volume = 0f;
			AudioSource_BGM.Stop();
			bStopForce = false;
		}
		
		if (theValue<0.1) {
			if (!bFadeDone) {
				bFadeDone = true;
				
				AudioSource_BGM.mute = true;
				AudioSource_BGM.volume = 0f;
				AudioSource_BGM.Stop();
			}
		}
		else AudioSource_BGM.volume = theValue * Global_FT.BGM_Volume;
	}
	
	/// <summary>
	/// Fades out over 1 s and restarts the music, which picks up a changed scene or slow state;
	/// when silent it starts at once.
	/// </summary>
	public void FaidAndPlay_BGM(){
		bFadeDone = false;
		bStopForce = false;
		
		if(AudioSource_BGM.isPlaying) {
			Hashtable	arg = new Hashtable();
			arg.Add("from", 0.5f);
			arg.Add("to", 0f);
			arg.Add("time", 1f);
			arg.Add("onupdate", "updateValueto_MutePlay");
			arg.Add("easetype", "linear");
			iTween.ValueTo(gameObject, arg);
		}
		else{
			Start_BGM();
		}
	}
	
	private	void updateValueto_MutePlay(float theValue){
		if (theValue<0.1) {
			if (!bFadeDone) {
				bFadeDone = true;
				
				// At this point the source still plays quietly, so Stop_BGM must run before
				// Start_BGM to get past its isPlaying check.
				Stop_BGM();
				Start_BGM();
			}
		}
		else AudioSource_BGM.volume = theValue * Global_FT.BGM_Volume;
	}
	
	public bool isPlaying_BGM(){
		return AudioSource_BGM.isPlaying;
	}
	
	public void Resume_BGM(){		
		// Plays the current clip again without touching mute or volume, so music stopped by a fade
		// stays silent.
		if(!AudioSource_BGM.isPlaying) {
			AudioSource_BGM.Play();
		}
	}
}
