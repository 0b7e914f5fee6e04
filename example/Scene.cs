// The host's part of Unity for the example and the tests: it builds the objects of the
// _game_Throw scene as the scene file would, on a 1280x720 screen, and reports the physics
// engine's contacts of a thrown ball.
using System.Linq;
using UnityEngine;

public static class Scene {
	public static readonly string[] levels = { "_game_Throw", "_title" };
	// The corners of the anchored textures, one each, in the order of Anchor's flags.
	public static readonly string[] corners = { "LeftBottom", "RightBottom", "LeftTop", "RightTop" };

	// Loads level 0 at the end of one frame; its scripts start on the next.
	public static void Start () {
		Screen.width = 1280;
		Screen.height = 720;
		Engine.levelBuilder = Build;
		Application.LoadLevel(0);
		Engine.Frame();
	}

	static string Build (int level) {
		GameObject bgm = new GameObject("BGM") { tag = "BGM" };
		bgm.AddComponent<AudioSource>();
		bgm.AddComponent<BGM_FT>();
		GameObject manager = new GameObject("GameManager");
		manager.AddComponent<AudioSource>();
		manager.AddComponent<GameManager_FT>();

		for (int i = 0; i < 3; i++) {
			GameObject board = new GameObject("Board" + i);
			board.transform.position = new Vector3(0, 60 - 40 * i, 0);
			tk2dSpriteAnimator boardSprite = board.AddComponent<tk2dSpriteAnimator>();
			board.AddComponent<Board>().boardIndex = i;
			tk2dSpriteAnimator rimSprite = null;
			foreach (string part in new[] { "Rim" + i, "RingLeft", "RingRight" }) {
				GameObject obj = new GameObject(part) { tag = "Rim" };
				if (rimSprite == null) rimSprite = obj.AddComponent<tk2dSpriteAnimator>();
				obj.AddComponent<BoxCollider>();
				Rim rim = obj.AddComponent<Rim>();
				rim.objBoard = board;
				rim.board_tk2dSprite = boardSprite;
				rim.rim_tk2dSprite = rimSprite;
			}
		}
		foreach (string digit in new[] { "1", "10", "100", "1000", "10000" })
			new GameObject("Score_Number" + digit).AddComponent<tk2dSpriteAnimator>();
		new GameObject("Combo_Number").AddComponent<tk2dSpriteAnimator>();
		new GameObject("BoomBtn");
		new GameObject("BoomBar").AddComponent<BoomBar>();
		new GameObject("TimeBar").AddComponent<TimeBar>();

		GameObject play = new GameObject("PlayButton");
		play.AddComponent<GUITexture>().pixelInset = new Rect(16, 16, 64, 64);
		play.AddComponent<PlayScript>();

		// One texture anchored to each corner, laid out for 800x480.
		for (int i = 0; i < 4; i++) {
			GameObject obj = new GameObject("Anchor" + corners[i]);
			obj.AddComponent<GUITexture>().pixelInset = new Rect(i % 2 == 0 ? 16 : 720, i < 2 ? 16 : 400, 64, 64);
			Anchor anchor = obj.AddComponent<Anchor>();
			anchor.LeftBottomAlign = i == 0;
			anchor.RightBottomAlign = i == 1;
			anchor.LeftTopAlign = i == 2;
			anchor.RightTopAlign = i == 3;
		}

		GameObject admob = new GameObject("admob") { tag = "admob" };
		admob.AddComponent<AdmobVNTIS_Interstitial>();
		admob.AddComponent<AdmobVNTIS_Banner_Advanced>();
		admob.AddComponent<LoadAd>();
		admob.AddComponent<Reklam>();
		GameObject adButton = new GameObject("AdButton");
		adButton.AddComponent<GUITexture>().pixelInset = new Rect(16, 100, 128, 64);
		adButton.AddComponent<AdmobClick>();
		return levels[level];
	}

	// A ball as the throw makes it: a body with a collider and its sprite, below the boards.
	public static Ball Throw (float vx, float vy) {
		GameObject obj = new GameObject("Ball") { tag = "Ball" };
		obj.transform.position = new Vector3(0, -45, -10);
		obj.AddComponent<Rigidbody>().velocity = new Vector3(vx, vy, 0);
		obj.AddComponent<Collider>();
		Ball ball = obj.AddComponent<Ball>();
		ball.BallSprite = new GameObject("BallSprite");
		return ball;
	}

	// The newest ball enters rim N's trigger, or hits its ring, as the physics engine reports it:
	// only while the ball's collider is on. False when there was no contact.
	public static bool Goal (int rim) {
		Collider ball = TouchingBall();
		if (ball != null) GameObject.Find("Rim" + rim).SendMessage("OnTriggerEnter", ball);
		return ball != null;
	}

	public static bool Bounce (int rim) {
		Collider ball = TouchingBall();
		if (ball != null) GameObject.Find("Rim" + rim).SendMessage("OnCollisionEnter", new Collision());
		return ball != null;
	}

	static Collider TouchingBall () {
		GameObject ball = GameObject.FindGameObjectsWithTag("Ball").LastOrDefault();
		return ball != null && ball.GetComponent<Collider>().enabled ? ball.GetComponent<Collider>() : null;
	}
}
