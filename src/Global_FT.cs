using UnityEngine;

/// <summary>
/// Game state shared by the scripts. GameManager_FT sets a round's starting values when the scene
/// starts; BGM_Volume is a setting and keeps its value.
/// </summary>
public static class Global_FT {
	public static int		GameScore;
	public static float		boom_count;
	
	public static float		time_game;
	public static float		time_wide;
	public static float		time_slow;
	public static float		time_super;
	public static float		time_superbg;
	public static int		index_superbg;
	
	public static bool		bWideState;
	public static bool		bSlowState;
	public static bool		bSuperState;
	
	public static int		BoardCount_Wide;
	public static int		BoardCount_Slow;
	public static int		BoardCount_Time;
	public static int		BoardCount_Super;
	
	public static float		BGM_Volume = 1f;
	
	// Plays Resources/SE/<name> on the GameManager's AudioSource, the one effect channel; callers
	// pass -1 or nothing for it.
	public static void PlayClip(string name, int channel = -1) {
		AudioSource	se = GameObject.Find("GameManager").GetComponent<AudioSource>();
		se.clip = Resources.Load("SE/" + name) as AudioClip;
		se.Play();
	}
}
