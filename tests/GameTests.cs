/*
 * Tests the game scripts on the stub engine. Each fact builds the scene with Scene.Start, steps it
 * with Engine.Frame and Engine.Run at 1/64 s a frame, and checks Global_FT and the clips, sounds
 * and positions of named objects. Play, Drop, GoalOn and Wrap wrap the common moves. Since the
 * state is static, a test that changes a setting the reload keeps, such as BGM_Volume, sets it
 * back itself.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time on the engine's single scene. Each loads the scene,
// which resets the round as the game's reset does.
public class GameTests {
	static void Play () {
		Scene.Start();
		// Scene.Start leaves the game paused at timeScale 0; this touch unpauses it, as
		// PlayPauseResetAndTheTextureTouch checks.
		Touch(576, 360);
	}

	static void Touch (float x, float y) { Engine.Frame(new Touch { position = new Vector2(x, y), phase = TouchPhase.Began }); }
	static T Get<T> (string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	static string Clip (string name) { return Get<tk2dSpriteAnimator>(name).CurrentClip.name; }
	static string Sound () {
		AudioSource effects = Get<AudioSource>("GameManager");
		// The stub's source stays playing after Play, so this gives the last effect played, or
		// null before any.
		return effects.isPlaying ? effects.clip.name : null;
	}
	static AudioSource Music { get { return Get<AudioSource>("BGM"); } }
	static Board Row (int row) { return Get<Board>("Board" + row); }
	static float X (int row) { return Row(row).transform.position.x; }
	static int[] Counts () { return new[] { Global_FT.BoardCount_Wide, Global_FT.BoardCount_Slow, Global_FT.BoardCount_Time, Global_FT.BoardCount_Super }; }
	static string[] Digits () { return new[] { "10000", "1000", "100", "10", "1" }.Select(d => Clip("Score_Number" + d)).ToArray(); }

	// A ball that falls from its first frame, so its collider is on.
	static Ball Drop () {
		Ball ball = Scene.Throw(0, 0);
		Engine.Frame();
		return ball;
	}

	static void GoalOn (int row, Board.BoardType type) {
		Row(row).boardType = type;
		Drop();
		Scene.Goal(row);
		Engine.Run(0.125f);
	}

	// Paused, so that only the board put past the edge wraps.
	static void Wrap (int row) {
		// Row 1 moves left, so it goes just past the left edge; the other rows move right and go
		// past the right one.
		Row(row).transform.position = new Vector3(row == 1 ? -181 : 181, 0, 0);
		Engine.Frame();
	}

	[Fact]
	public void BoardRowsMoveAtTheirSpeedLevels () {
		Play();
		float[] start = { X(0), X(1), X(2) };
		Engine.Run(1);
		Assert.Equal(new[] { 20f, -40f, 60f }, new[] { X(0) - start[0], X(1) - start[1], X(2) - start[2] }.Select(d => (float)System.Math.Round(d, 3)));
	}

	[Fact]
	public void BoardWrapsRollsATypeAndRevertsWhenItWrapsUnhit () {
		Scene.Start();
		Engine.Frame();
		for (int i = 0; i < 1000 && Row(0).boardType == Board.BoardType.Normal; i++) Wrap(0);
		Assert.InRange(X(0), -180f, -170f);
		Board.BoardType type = Row(0).boardType;
		Assert.Equal(type == Board.BoardType.Time ? "+Time" : type.ToString(), Clip("Board0"));
		Assert.Equal(1, Counts().Sum());
		Wrap(0);
		Assert.Equal(Board.BoardType.Normal, Row(0).boardType);
		Assert.Equal("Normal", Clip("Board0"));
		Assert.Equal(0, Counts().Sum());
	}

	[Fact]
	public void TypesAtTheirLimitLeaveTheBoardNormal () {
		Scene.Start();
		Engine.Frame();
		// At these counts no type may be rolled, so 500 wraps must leave row 2 Normal and the
		// counts unchanged.
		Global_FT.BoardCount_Wide = Global_FT.BoardCount_Slow = Global_FT.BoardCount_Time = 2;
		Global_FT.BoardCount_Super = 1;
		for (int i = 0; i < 500; i++) {
			Wrap(2);
			Assert.Equal(Board.BoardType.Normal, Row(2).boardType);
		}
		Assert.Equal(new[] { 2, 2, 2, 1 }, Counts());
	}

	[Fact]
	public void GoalScoresCountsTheComboAndPlaysTheRimClips () {
		Play();
		Ball ball = Drop();
		Assert.True(Scene.Goal(0));
		Assert.Equal("goalin", Sound());
		Assert.Equal(new[] { "0", "0", "1", "0", "0" }, Digits());
		Assert.Equal(1, ball.combo_count);
		// The rim's clip stays unset until its goal animation starts, so the test waits up to a
		// second for it.
		for (int i = 0; i < 64 && Get<tk2dSpriteAnimator>("Rim0").CurrentClip == null; i++) Engine.Frame();
		Assert.Equal("Normal_Rim_Goal", Clip("Rim0"));
		// The stub completes a clip on its next Update, and the rim then goes back to its idle
		// clip.
		Engine.Frame();
		Assert.Equal("Normal_Rim", Clip("Rim0"));
	}

	[Fact]
	public void SecondGoalWithinASecondIsIgnoredAndHighDigitsDrop () {
		Play();
		Global_FT.GameScore = 123300;
		Drop();
		Scene.Goal(0);
		Engine.Run(0.5f);
		// This goal comes only 0.5 s after the first, so it adds nothing; the one a full second
		// later adds its 100.
		Scene.Goal(0);
		Assert.Equal(123400, Global_FT.GameScore);
		// 123400 shows only its low five digits, so the leading 1 is dropped.
		Assert.Equal(new[] { "2", "3", "4", "0", "0" }, Digits());
		Engine.Run(0.5f);
		Scene.Goal(0);
		Assert.Equal(123500, Global_FT.GameScore);
	}

	[Fact]
	public void WideBoardWidensTheRimsForTenSeconds () {
		Play();
		GoalOn(0, Board.BoardType.Wide);
		Assert.Equal(new[] { -8f, 8f }, new[] { Get<BoxCollider>("RingLeft").center.x, Get<BoxCollider>("RingRight").center.x });
		Assert.Equal("Wide_Rim", Clip("Rim1"));
		Assert.Equal("Normal", Clip("Board0"));
		Engine.Run(10);
		Assert.False(Global_FT.bWideState);
		Assert.Equal(0f, Get<BoxCollider>("RingLeft").center.x);
		Assert.Equal("Normal_Rim", Clip("Rim1"));
	}

	[Fact]
	public void SlowBoardHalvesTheSpeedAndSwitchesTheMusicForTenSeconds () {
		Play();
		GoalOn(0, Board.BoardType.Slow);
		Assert.Equal("bgm-slow", Music.clip.name);
		float start = X(2);
		Engine.Run(1);
		Assert.Equal(30f, X(2) - start, 3);
		Engine.Run(9);
		Assert.False(Global_FT.bSlowState);
		Assert.Equal("bgm-normal", Music.clip.name);
		Assert.True(Music.isPlaying);
	}

	[Fact]
	public void TimeBoardAddsTwentySecondsUpTo120 () {
		Play();
		Global_FT.time_game = 50;
		GoalOn(0, Board.BoardType.Time);
		Assert.Equal("timeget", Sound());
		// 50 + 20, less the nine frames of Drop and GoalOn: 50 + 20 - 9/64 ≈ 69.86.
		Assert.InRange(Global_FT.time_game, 69.8f, 70f);
		Global_FT.time_game = 110;
		GoalOn(1, Board.BoardType.Time);
		// 110 + 20 is cut to the 120 ceiling.
		Assert.InRange(Global_FT.time_game, 119.9f, 120f);
	}

	[Fact]
	public void SuperBoardSetsTheSuperStateForTenSeconds () {
		Play();
		GoalOn(0, Board.BoardType.Super);
		Assert.True(Global_FT.bSuperState);
		Engine.Run(10);
		Assert.False(Global_FT.bSuperState);
	}

	[Fact]
	public void BounceSoundsAndPlaysTheNoGoalClipThenTheIdleClip () {
		Play();
		Drop();
		Assert.True(Scene.Bounce(0));
		Assert.Equal("ballbounce", Sound());
		Assert.Equal("Normal_Rim_NoGoal", Clip("Rim0"));
		Engine.Run(0.5f);
		Assert.Equal("Normal_Rim", Clip("Rim0"));
		Row(1).boardType = Board.BoardType.Slow;
		Scene.Bounce(1);
		Assert.Equal("specialringsound", Sound());
	}

	[Fact]
	public void BouncesWithinHalfASecondOrDuringAGoalAreIgnored () {
		Play();
		Drop();
		Scene.Bounce(0);
		// The type change would make a counted bounce play specialringsound, so ballbounce still
		// playing shows that the bounce 0.25 s later was ignored.
		Row(0).boardType = Board.BoardType.Slow;
		Engine.Run(0.25f);
		Scene.Bounce(0);
		Assert.Equal("ballbounce", Sound());
		Engine.Run(0.25f);
		Row(0).boardType = Board.BoardType.Normal;
		Scene.Goal(0);
		Scene.Bounce(0);
		Assert.Equal("goalin", Sound());
	}

	[Fact]
	public void RisingBallPassesThroughAndTheFallingBallIsCaught () {
		Play();
		// Rising at 100 units a second, the ball has its collider off, so Goal reports no contact.
		Ball ball = Scene.Throw(0, 100);
		Engine.Frame();
		Assert.False(Scene.Goal(0));
		Assert.Equal(0f, ball.BallSprite.transform.position.z);
		// With the stub's gravity of -100, the ball stops rising after one second. By 1.25 s it is
		// falling, its sprite has z -15, and it can be caught.
		Engine.Run(1.25f);
		Assert.Equal(-15f, ball.BallSprite.transform.position.z);
		Assert.True(Scene.Goal(0));
	}

	[Fact]
	public void ComboOfTwoFillsTheBoomMeterShowsAndTheBallGoes () {
		Play();
		Drop();
		Scene.Goal(0);
		// Two goals for one ball make a combo of 2, which adds 5 to the boom meter.
		Scene.Goal(1);
		Engine.Run(0.5f);
		Assert.Equal(5f, Global_FT.boom_count);
		Assert.Equal("2", Clip("Combo_Number"));
		Assert.NotNull(GameObject.FindGameObjectWithTag("Ball"));
		Engine.Run(1);
		Assert.Null(GameObject.FindGameObjectWithTag("Ball"));
	}

	[Fact]
	public void BoomMeterCapsAt100AndMovesBoomBtnAndAComboOfOneAddsNothing () {
		Play();
		Global_FT.boom_count = 98;
		Drop();
		Scene.Goal(0);
		Scene.Goal(1);
		Engine.Run(0.5f);
		Vector3 button = GameObject.Find("BoomBtn").transform.position;
		// 98 + 5 is capped at 100, and at 100 the meter moves BoomBtn to 129, -70, -35.
		Assert.Equal(new[] { 100f, 129f, -70f, -35f }, new[] { Global_FT.boom_count, button.x, button.y, button.z });
		Global_FT.boom_count = 50;
		Drop();
		Scene.Goal(2);
		Engine.Run(0.5f);
		Assert.Equal(50f, Global_FT.boom_count);
	}

	[Fact]
	public void BarsFollowTheBoomMeterAndTheGameTime () {
		Play();
		Global_FT.boom_count = 50;
		Engine.Run(12);
		// Twelve seconds from 120 leave 108. The time bar's x scale is 9 for 108 s, and the boom
		// bar's is 5 for a meter of 50.
		Assert.Equal(108f, Global_FT.time_game, 1);
		Assert.Equal(9f, GameObject.Find("TimeBar").transform.localScale.x, 1);
		Assert.Equal(5f, GameObject.Find("BoomBar").transform.localScale.x, 3);
	}

	[Fact]
	public void MusicLoopsTheSceneClipAtHalfTheSetVolume () {
		Global_FT.BGM_Volume = 0.6f;
		Play();
		Global_FT.BGM_Volume = 1f;
		Assert.Equal("bgm-normal", Music.clip.name);
		Assert.True(Music.isPlaying && Music.loop);
		// This is half of the 0.6 setting; the setting is put back right after Play because the
		// reload keeps it.
		Assert.Equal(0.3f, Music.volume, 3);
		Application.LoadLevel(1);
		Engine.Run(2 * Engine.frameTime);
		Assert.Equal("bgm-intro-1", Music.clip.name);
	}

	[Fact]
	public void ASecondBgmObjectRemovesItself () {
		Play();
		GameObject second = new GameObject("BGM") { tag = "BGM" };
		second.AddComponent<AudioSource>();
		second.AddComponent<BGM_FT>();
		Engine.Frame();
		Assert.Single(GameObject.FindGameObjectsWithTag("BGM"));
		Assert.True(Music.isPlaying);
	}

	[Fact]
	public void FadesStopTheMusicAndFaidAndPlayStartsItAgain () {
		Play();
		BGM_FT bgm = Get<BGM_FT>("BGM");
		bgm.Faid_BGM();
		Engine.Run(2.5f);
		Assert.Equal(0.25f, Music.volume, 3);
		bgm.Stop_BGM();
		Assert.False(bgm.isPlaying_BGM());
		Engine.Run(2.5f);
		bgm.FaidAndPlay_BGM();
		Assert.True(Music.isPlaying);
		bgm.FaidAndPlay_BGM();
		Engine.Run(0.5f);
		Assert.Equal(0.25f, Music.volume, 3);
		Engine.Run(0.5f);
		Assert.True(Music.isPlaying);
		Assert.Equal(0.5f, Music.volume);
		bgm.Faid_BGM2();
		Engine.Run(1.5f);
		Assert.False(Music.isPlaying);
		Global_FT.BGM_Volume = 0f;
		bgm.FaidAndPlay_BGM();
		bgm.Faid_BGM2();
		Engine.Run(0.5f);
		float muted = Music.volume;
		// The setting goes back before the assert, so a failure can't leave other tests muted.
		Global_FT.BGM_Volume = 1f;
		Assert.Equal(0f, muted);
	}

	[Fact]
	public void PlayPauseResetAndTheTextureTouch () {
		Scene.Start();
		Engine.Frame();
		Assert.Equal(0f, Time.timeScale);
		Touch(576, 360);
		Assert.Equal(1f, Time.timeScale);
		// Screen pixels count y from the bottom here; GUI.Button turns them into GUI y counted
		// from the top.
		Touch(1240, 680);
		Assert.Equal(0f, Time.timeScale);
		Global_FT.GameScore = 500;
		Touch(720, 360);
		// The reset reloads at the end of the touch frame. This frame runs the new
		// GameManager_FT's Awake, which zeroes the score.
		Engine.Frame();
		Assert.Equal(0, Global_FT.GameScore);
		// This touch lands inside PlayButton's inset, 16 to 80 on both axes.
		Touch(48, 48);
		Assert.Equal("_title", Application.loadedLevelName);
	}

	[Fact]
	public void AnchoredTexturesKeepTheirCornerMargins () {
		Scene.Start();
		Engine.Frame();
		Rect[] insets = Scene.corners.Select(c => Get<GUITexture>("Anchor" + c).pixelInset).ToArray();
		// Laid out for 800x480 and shown on 1280x720, the right textures move from 720 to 1200 and
		// the top ones from 400 to 640. Each keeps 16 from its edge: 1280 - 64 - 16 = 1200.
		Assert.Equal(new[] { 16f, 16f, 1200f, 16f, 16f, 640f, 1200f, 640f }, insets.SelectMany(r => new[] { r.x, r.y }));
	}

	[Fact]
	public void InterstitialShowsOnceLoadedOnATouchOnItsTextureAndTheBannerStaysUp () {
		Scene.Start();
		AdmobVNTIS_Interstitial ad = Get<AdmobVNTIS_Interstitial>("admob");
		// This touch lands inside AdButton's inset, 16 to 144 across and 100 to 164 up. On the
		// scene's first frame no interstitial is shown yet.
		Touch(80, 130);
		Assert.Equal(0, ad.shown);
		Touch(600, 130);
		Assert.Equal(0, ad.shown);
		Touch(80, 130);
		Assert.Equal(1, ad.shown);
		Assert.True(Get<AdmobVNTIS_Banner_Advanced>("admob").isBannerVisible());
		Engine.Run(2 * Engine.frameTime);
		// A new LoadAd gets a second interstitial shown within one frame, with no touch.
		GameObject.Find("admob").AddComponent<LoadAd>();
		Engine.Frame();
		Assert.Equal(2, ad.shown);
	}
}
