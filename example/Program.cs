// The example host: builds the _game_Throw scene, runs the player loop and reads commands from
// standard input, one a line (README.md lists them).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program {
	static void Main () {
		// Invariant culture makes float.Parse take a dot as the decimal point, and makes the
		// {0:0.##} formats in State print one, whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scene.Start();
		// Scene.Start only loads the level at the end of its frame. This frame runs the new
		// scene's Awake and Start, so the scripts are set up before the first command.
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Repeated spaces give no empty words. A blank line gives no words at all and is
			// skipped.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try {
				Run(words);
			} catch (Exception e) {
				// A bad number, an unknown object or a failing script prints one line and the loop
				// goes on. GetBaseException reaches the innermost exception, so a script's own
				// error shows rather than the reflection wrapper that MethodInfo.Invoke puts
				// around it.
				Console.WriteLine("error: " + e.GetBaseException().Message);
			}
		}
	}

	static void Run (string[] words) {
		// The key joins the command and its word count, so "touch 10 20" matches "touch 3" and any
		// other count falls to the default.
		switch (words[0] + " " + words.Length) {
		case "wait 2": Engine.Run(float.Parse(words[1])); break;
		case "touch 3": Engine.Frame(new Touch { position = new Vector2(float.Parse(words[1]), float.Parse(words[2])), phase = TouchPhase.Began }); break;
		case "throw 3": Scene.Throw(float.Parse(words[1]), float.Parse(words[2])); break;
		case "goal 2": if (!Scene.Goal(int.Parse(words[1]))) Console.WriteLine("no contact: no falling ball"); break;
		case "bounce 2": if (!Scene.Bounce(int.Parse(words[1]))) Console.WriteLine("no contact: no falling ball"); break;
		case "send 3": (GameObject.Find(words[1]) ?? throw new ArgumentException("no object " + words[1])).SendMessage(words[2]); break;
		case "state 1": State(); break;
		default: throw new ArgumentException("unknown command or wrong number of words: " + string.Join(" ", words));
		}
	}

	static void State () {
		Console.WriteLine("score {0} boom {1} time {2:0.##}", Global_FT.GameScore, Global_FT.boom_count, Global_FT.time_game);
		Console.WriteLine("wide {0} {1:0.##} slow {2} {3:0.##} super {4} {5:0.##}", Global_FT.bWideState, Global_FT.time_wide,
			Global_FT.bSlowState, Global_FT.time_slow, Global_FT.bSuperState, Global_FT.time_super);
		for (int i = 0; i < 3; i++) {
			GameObject board = GameObject.Find("Board" + i);
			// Every board's rings are named RingLeft and RingRight, so objBoard picks this board's
			// pair and the name test drops the Rim object itself. rings[0] is the left one because
			// it is made first.
			BoxCollider[] rings = GameObject.FindGameObjectsWithTag("Rim").Where(o => o.GetComponent<Rim>().objBoard == board && o.name.StartsWith("Ring"))
				.Select(o => o.GetComponent<BoxCollider>()).ToArray();
			Console.WriteLine("board{0} x {1:0.##} {2} clip {3} rim clip {4} rings {5} {6}", i, board.transform.position.x, board.GetComponent<Board>().boardType,
				Clip(board), Clip(GameObject.Find("Rim" + i)), rings[0].center.x, rings[1].center.x);
		}
		AudioSource music = GameObject.Find("BGM").GetComponent<AudioSource>();
		Console.WriteLine("music {0} volume {1:0.##} playing {2}", music.clip == null ? "none" : music.clip.name, music.volume, music.isPlaying);
		Console.WriteLine("bars boom {0:0.##} time {1:0.##} combo {2}", GameObject.Find("BoomBar").transform.localScale.x,
			GameObject.Find("TimeBar").transform.localScale.x, Clip(GameObject.Find("Combo_Number")));
		Vector3 boomBtn = GameObject.Find("BoomBtn").transform.position;
		Console.WriteLine("boombtn {0} {1} {2}", boomBtn.x, boomBtn.y, boomBtn.z);
		Console.Write("anchors");
		foreach (string corner in Scene.corners) {
			Rect inset = GameObject.Find("Anchor" + corner).GetComponent<GUITexture>().pixelInset;
			Console.Write(" {0} {1},{2}", corner, inset.x, inset.y);
		}
		GameObject admob = GameObject.Find("admob");
		AdmobVNTIS_Interstitial interstitial = admob.GetComponent<AdmobVNTIS_Interstitial>();
		// The leading newline ends the anchors line written above.
		Console.WriteLine("\nads banner {0} interstitial loaded {1} shown {2}", admob.GetComponent<AdmobVNTIS_Banner_Advanced>().isBannerVisible(),
			interstitial.isInterstitialLoaded(), interstitial.shown);
		Console.WriteLine("timescale {0} level {1}", Time.timeScale, Application.loadedLevelName);
	}

	static string Clip (GameObject obj) {
		tk2dSpriteAnimationClip clip = obj.GetComponent<tk2dSpriteAnimator>().CurrentClip;
		return clip == null ? "none" : clip.name;
	}
}
