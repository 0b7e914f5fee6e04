using UnityEngine;

public class PlayScript : MonoBehaviour
{
	public bool isPlaying = false;
	public Texture playBtnTexture;
	public Texture pauseBtnTexture;
	public Texture resetBtnTexture;
	
	// Use this for initialization
	void Start ()
	{
		// The scene starts paused; the play button in OnGUI sets the scale back to 1.
		Time.timeScale = 0f;

	}
	
	// Update is called once per frame
	void Update ()
	{
		foreach (Touch touch in Input.touches) {
			if (guiTexture.HitTest (touch.position)
					) {
				Application.LoadLevel (1);
			}
		}
	}
	
	
	void OnGUI ()
	{
		if (GUI.Button (new Rect (Screen.width - 80, 16, 64, 64), pauseBtnTexture)) {
			//pause game progress
			Time.timeScale = 0f;
			
		}
		
		//game is paused because of timescaling
		if (Time.timeScale == 0f) {
			// A zero time scale from anywhere clears isPlaying, so the play and reset buttons
			// reappear.
			isPlaying = false;
		}
		// While playing, only the pause button is drawn.
		if (isPlaying) {
			return;
		}
		Time.timeScale = 0f;

		//create play and reset button using unity GUI
		if (GUI.Button (new Rect (Screen.width / 2 - 64 - 64, Screen.height / 2 - 64, 128, 128), playBtnTexture)) {
			//start game progress
			Time.timeScale = 1f;
			isPlaying = true;
			
		}
		if (GUI.Button (new Rect (Screen.width / 2 + 16, Screen.height / 2 - 64, 128, 128), resetBtnTexture)) {
			//restart the game level
			Application.LoadLevel (0);
		}

	}
}
