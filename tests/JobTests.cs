/*
 * Plays each of the player's jobs through the host and checks what is shown, what is printed and
 * what is saved. PlayerPrefs and Time are static and outlive Host.Load, so a test stores the saved
 * values it needs before loading and can check what a reload kept.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// One test a job of ../shared/jobs.md, numbered as there; the leaderboard's is in LeaderboardTests.
public class JobTests : SceneTest {
	/// <summary>
	/// The colour expected on the chosen industry's label; the others stay black.
	/// </summary>
	static readonly Color red = new Color (1, 0, 0, 1);

	[Fact]
	public void LoadShowsTheMenuAndAsksForMissingDetails () {
		// Set before the load so that the last check on it shows that the load itself cleared it.
		PlayerPrefs.SetInt ("locked_4", 1);
		Host.Load ();
		// AudioSource.Play prints "play " and its object's name, so this shows that the camera's
		// sound started while loading.
		Assert.Contains ("play cam", Play ());
		Assert.All (new[] { "logo", "button_play", "button_leaderboard", "button_submit", "button_social", "panel_submit" }, name => Assert.True (Shown (name)));
		// The free-text industry field stays hidden until entry 28, Other, is chosen.
		Assert.False (Shown ("input_industry"));
		Assert.Equal (0, PlayerPrefs.GetInt ("locked_4"));

		SavePlayer ();
		// With the details stored, a fresh load no longer opens the submit panel.
		Host.Load ();
		Assert.False (Shown ("panel_submit"));
	}

	[Fact]
	public void DetailsPanelFillsFromTheSavedDetailsAndSavesThem () {
		SavePlayer ();
		// Entry 28 with its own name: the button reads Other from its label, and the field shows
		// the saved name.
		PlayerPrefs.SetInt ("leaderboard_industry", 28);
		PlayerPrefs.SetString ("leaderboard_industry_name", "Coaching");
		PlayerPrefs.SetInt ("high_score", 9);
		Host.Load ();
		Play ("UI ButtonSubmit");
		Assert.True (Shown ("panel_submit"));
		Assert.Equal (3, Find ("cam").GetComponent<BlurOptimized> ().blurSize);
		Assert.Equal ("kim@example.org", Find ("input_email").GetComponent<InputField> ().text);
		Assert.Equal ("Coaching", Find ("input_industry").GetComponent<InputField> ().text);
		Assert.Equal ("Other", Label ("button_industry").text);

		// The email has no @, so the test expects the message to show and the saved email and high
		// score to stay unchanged.
		Play ("type input_name Kim Lee", "type input_email kim.lee", "type input_industry Rugby coaching", "UI ButtonSubmitOK");
		Assert.True (Shown ("text_submit_message"));
		Assert.Equal ("kim@example.org", PlayerPrefs.GetString ("leaderboard_email"));
		Assert.Equal (9, PlayerPrefs.GetInt ("high_score"));
		// A valid address closes the panel, saves every detail and resets the high score to 0.
		Play ("type input_email kim@lee.org", "UI ButtonSubmitOK");
		Assert.False (Shown ("panel_submit"));
		Assert.Equal ("Kim Lee", PlayerPrefs.GetString ("leaderboard_name"));
		Assert.Equal ("kim@lee.org", PlayerPrefs.GetString ("leaderboard_email"));
		Assert.Equal ("Rugby coaching", PlayerPrefs.GetString ("leaderboard_industry_name"));
		Assert.Equal (0, PlayerPrefs.GetInt ("high_score"));

		Play ("UI ButtonSubmit");
		Assert.Contains ("open http://www.brand-site.example/flickrugby", Play ("UI ButtonSubmitTerms"));
		Play ("UI ButtonSubmitCancel");
		Assert.False (Shown ("panel_submit"));
	}

	[Fact]
	public void IndustryListMarksAndSavesTheChoice () {
		PlayerPrefs.SetInt ("leaderboard_industry", 2);
		Host.Load ();
		Play ("UI ButtonIndustrySelector");
		Assert.True (Shown ("panel_industry"));
		Assert.False (Shown ("panel_submit"));
		// Entry 2 is marked on industries1, since the objects count from 0 and the entries from 1;
		// choosing 5 moves the mark to industries4.
		Assert.Equal (red, Label ("industries1").color);

		Play ("UI ButtonIndustry 5");
		Assert.Equal (red, Label ("industries4").color);
		Assert.Equal (Color.black, Label ("industries1").color);
		Assert.Equal (5, PlayerPrefs.GetInt ("leaderboard_industry"));
		Assert.Equal ("Industry 5", PlayerPrefs.GetString ("leaderboard_industry_name"));
		Assert.Equal ("Industry 5", Label ("button_industry").text);
		Assert.True (Shown ("panel_submit") && Shown ("button_play"));
		Assert.False (Shown ("panel_industry") || Shown ("input_industry"));

		Play ("UI ButtonIndustrySelector", "UI ButtonIndustry 28");
		Assert.True (Shown ("input_industry"));
	}

	[Fact]
	public void SelectorStepsThroughTheBallsBothWays () {
		Host.Load ();
		// The submit panel opens on a fresh load without stored details, so it is closed first.
		Play ("UI ButtonSubmitCancel", "UI ButtonPlay");
		Assert.False (Shown ("button_play"));
		Assert.True (Shown ("panel_selector") && Shown ("balls0"));
		Assert.False (Shown ("image_locked"));

		PlayerPrefs.SetInt ("locked_5", 1);
		// From balls0, Next shows balls5, the last of six, and Back returns to balls0; a locked
		// ball shows image_locked and gets another shader.
		Play ("UI ButtonSelectorNext");
		Assert.True (Shown ("balls5") && Shown ("image_locked"));
		Assert.False (Shown ("balls0"));
		Assert.Equal ("Sprites/Diffuse", Find ("balls5").GetComponent<Renderer> ().material.shader.name);
		Play ("UI ButtonSelectorBack");
		Assert.True (Shown ("balls0"));
		Assert.Equal ("Standard (Specular setup)", Find ("balls0").GetComponent<Renderer> ().material.shader.name);

		Play ("UI ButtonSelectorCancel");
		Assert.False (Shown ("panel_selector") || Shown ("balls0"));
		Assert.True (Shown ("button_play"));
	}

	[Fact]
	public void GameStartShowsTheHudAndHandsOnTheChosenBall () {
		Host.Load ();
		// Back from balls0 picks balls1, and the game ball with the same index becomes Flick's
		// ballInitial.
		Play ("UI ButtonSubmitCancel", "UI ButtonPlay", "UI ButtonSelectorBack", "UI GameStart");
		Assert.False (Shown ("panel_selector") || Shown ("cam_selector") || Shown ("balls1"));
		Assert.All (new[] { "button_pause", "text_score", "image_wind", "text_wind", "panel_balls", "hand", "arrow", "game_balls1" }, name => Assert.True (Shown (name)));
		Assert.Same (Find ("game_balls1"), Flick.ballInitial);
	}

	[Fact]
	public void SwipeUpKicksAndASensorSetsUpTheNextKick () {
		StartGame ();
		Rigidbody ball = Find ("game_balls0").GetComponent<Rigidbody> ();
		// A release below the press gives swipe.y below 0, which FlickManager ignores.
		Play ("flick 100 100 100 50");
		Assert.False (Flick.ballInTheAir);

		Play ("flick 100 100 140 300");
		Assert.True (Flick.ballInTheAir && ball.useGravity);
		// The kick's z speed copies the swipe's y.
		Assert.Equal (new Vector3 (40, 200, 200) * Flick.kickPower, ball.velocity);
		Assert.False (Shown ("hand") || Shown ("arrow"));
		float x = ball.velocity.x;
		Play ("frame 1");
		// One frame at timeScale 1 adds hWindValue times 1/60 to the x speed.
		Assert.Equal (x + Flick.hWindValue / 60, ball.velocity.x, 4);

		// The test expects the sensor to clear ballInTheAir; the frame that Run ends with then
		// lets FlickManager's NextKick zero the speed, turn gravity off and reactivate the
		// sensors.
		Play ("SensorPerfect OnTriggerEnter");
		Assert.False (Flick.ballInTheAir || ball.useGravity);
		Assert.Equal (Vector3.zero, ball.velocity);
		Assert.True (Shown ("SensorGoal") && Shown ("SensorPerfect") && Shown ("sensor_miss"));
		Assert.InRange (Flick.hWindValue, -Flick.windMax, Flick.windMax);
		Play ("frame 1");
		// The wind text is the size of the new wind, rounded.
		Assert.Equal (Mathf.Abs (Mathf.RoundToInt (Flick.hWindValue)).ToString (), TextOf ("text_wind").text);
	}

	[Fact]
	public void GoalScoresGoodAndTheOtherSensorPerfect () {
		StartGame ();
		Play ("flick 0 0 0 100");
		// Sent directly, with no frame after it, so the next check sees the other two sensors
		// switched off before anything updates.
		Find ("SensorGoal").SendMessage ("OnTriggerEnter");
		Assert.False (Find ("SensorPerfect").active || Find ("sensor_miss").active);
		Assert.Contains ("play audio_success", Play ("frame 1"));
		Assert.True (Shown ("icon_good"));
		Assert.False (Shown ("icon_perfect"));
		// Three digits; the number grows with the score and is back at scale 1 within 16 frames.
		Assert.Equal ("001", TextOf ("text_score").text);
		Assert.True (Find ("text_score").transform.localScale.x > 1);
		Play ("frame 16");
		Assert.Equal (1, Find ("text_score").transform.localScale.x);

		Assert.Contains ("play audio_success", Kick ("SensorPerfect"));
		Assert.True (Shown ("icon_perfect"));
		Assert.Equal ("002", TextOf ("text_score").text);

		// After three BallScore calls, the HUD shows a fourth ball.
		Play ("UI BallScore", "UI BallScore", "UI BallScore");
		Assert.True (Shown ("play_balls3"));
	}

	[Fact]
	public void MissesEndTheGameAndANewHighScoreIsSent () {
		StartGame ();
		Kick ("SensorGoal");
		Assert.Contains ("play audio_fail", Kick ("sensor_miss"));
		// One miss hides play_balls2 and keeps play_balls1.
		Assert.True (Shown ("icon_missed") && Shown ("play_balls1"));
		Assert.False (Shown ("play_balls2"));
		Kick ("sensor_miss");
		// The third miss ends the game.
		string said = Kick ("sensor_miss");
		Assert.False (Shown ("game"));
		Assert.True (Shown ("panel_game_over"));
		// The score of 1 counts as a new high score: black text on the yellow background, with
		// high and total score both stored.
		Assert.Equal ("HIGH SCORE", TextOf ("text_scored").text);
		Assert.Equal (Color.black, TextOf ("text_scored").color);
		Assert.Equal ("pixel_yellow", Find ("text_scored_bg").GetComponent<Image> ().overrideSprite.name);
		Assert.Equal ("1", TextOf ("text_scored_value").text);
		Assert.Equal (1, PlayerPrefs.GetInt ("high_score"));
		Assert.Equal (1, PlayerPrefs.GetInt ("total_score"));
		Assert.Contains ("no response", said);
		Assert.True (Shown ("button_quit"));
		Assert.False (Shown ("text_sending"));
	}

	[Fact]
	public void PauseStopsTimeOverTheScore () {
		SavePlayer ();
		StartGame ();
		Kick ("SensorGoal");
		Play ("UI ButtonPause");
		// Time scale 0 makes deltaTime 0, so every change scaled by deltaTime stops.
		Assert.Equal (0, Time.timeScale);
		Assert.False (Shown ("icon_good"));
		Assert.True (Shown ("panel_pause") && Find ("cam").GetComponent<BlurOptimized> ().enabled);
		Assert.Equal ("KIM, YOUR SCORE IS", TextOf ("text_scored_pause").text);
		Assert.Equal ("1", TextOf ("text_scored_value_pause").text);

		Play ("UI ButtonPauseClose");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Shown ("panel_pause"));
	}

	[Fact]
	public void QuitReloadsTheSceneKeepingThePlayer () {
		SavePlayer ();
		StartGame ();
		GameObject ui = Find ("UI");
		Play ("UI ButtonPause", "UI ButtonQuit");
		Assert.NotSame (ui, Find ("UI"));
		// Time is static and would stay at the paused 0 if Quit did not restore it.
		Assert.Equal (1, Time.timeScale);
		Assert.True (Shown ("button_play"));
		Assert.False (Shown ("game") || Shown ("panel_submit"));
	}

	[Fact]
	public void SocialPanelOpensThePages () {
		Host.Load ();
		Play ("UI ButtonSubmitCancel", "UI ButtonSocial");
		Assert.True (Shown ("panel_social"));
		Assert.Contains ("open https://www.facebook.com/examplebrand", Play ("UI ButtonSocialLike"));
		Assert.Contains ("open https://twitter.com/ExampleBrand", Play ("UI ButtonSocialFollow"));
		Assert.Contains ("open http://geni.us/examplebrandandroid", Play ("UI ButtonSocialRate"));
		Assert.Contains ("facebook", Play ("UI ButtonSocialFacebook"));
		Assert.Contains ("twitter", Play ("UI ButtonSocialTwitter"));
		Play ("UI ButtonSocialClose");
		Assert.False (Shown ("panel_social"));
	}

	[Fact]
	public void FacebookShareTellsTheHighScore () {
		Host.Load ();
		Play ("UI ButtonSocial");
		string said = Play ("button_facebook Click");
		Assert.Contains ("facebook share link: http://flickrugby.example/share", said);
		Assert.Contains ("facebook share name: Fenmevio Flick Rugby", said);
		// The high score is read on each click, so a change shows without a reload.
		Assert.Contains ("facebook share description: My highest score is 0 on", said);
		PlayerPrefs.SetInt ("high_score", 12);
		Assert.Contains ("My highest score is 12 on", Play ("button_facebook Click"));
	}

	[Fact]
	public void TwitterShareLogsInAndPostsTheHighScore () {
		PlayerPrefs.SetInt ("high_score", 12);
		Host.Load ();
		Play ("UI ButtonSocial");
		string said = Play ("button_twitter Click");
		Assert.Contains ("twitter login", said);
		Assert.Contains ("twitter post: My highest score is 12 on the Fenmevio Flick Rugby, Can you beat me? http://flickrugby.example/share #FenmevioFlickRugby", said);
	}

	[Fact]
	public void ButtonPressGrowsAndReleaseRestores () {
		Host.Load ();
		Play ("UI ButtonSocial", "button_twitter MouseDown", "button_twitter MouseDown");
		// Two presses give 1.21, which is 1.1 squared, so each press scales by 1.1.
		Assert.Equal (1.21f, Find ("button_twitter").transform.localScale.y, 4);
		Play ("button_twitter MouseUp");
		Assert.Equal (1, Find ("button_twitter").transform.localScale.y);
	}

	[Fact]
	public void RotateTurnsEachFrame () {
		Host.Load ();
		Play ("UI ButtonPlay");
		Vector3 before = Find ("balls0").transform.eulerAngles;
		Play ("frame 10");
		// "frame 10" runs exactly ten frames, each turning by (0, 1, 1).
		Assert.Equal (before + new Vector3 (0, 10, 10), Find ("balls0").transform.eulerAngles);
	}

	[Fact]
	public void SmallCalls () {
		Host.Load ();
		Assert.Contains ("button down", Play ("UI ButtonDown"));
		Assert.Contains ("button up", Play ("UI ButtonUp"));
		UIMain main = Find ("UI").GetComponent<UIMain> ();
		// locked is private, so the test sets and reads it by reflection.
		var locked = typeof (UIMain).GetField ("locked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		locked.SetValue (main, true);
		Play ("UI BallUnlock");
		Assert.False ((bool) locked.GetValue (main));
	}
}
