/*
 * Checks single rules in isolation: which email addresses pass, how kicks earn and spend balls,
 * when a score is a new high score and is sent, how the total unlocks balls, how long the hint
 * runs and how the wind HUD reads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : SceneTest {
	/// <summary>
	/// The cases reject an address with no @, with two, with no dot after it, or ending in a dot.
	/// </summary>
	[Theory]
	[InlineData ("kim@example.org", true)]
	[InlineData ("kim.example.org", false)]
	[InlineData ("kim@x@example.org", false)]
	[InlineData ("kim@example", false)]
	[InlineData ("kim@example.", false)]
	public void VerifyEmailAddress (string address, bool valid) {
		Host.Load ();
		Assert.Equal (valid, Find ("UI").GetComponent<UIMain> ().VerifyEmailAddress (address));
	}

	[Fact]
	public void EachThirdPerfectSinceAMissEarnsABallUpToTheHudsLength () {
		StartGame ();
		Kick ("SensorPerfect");
		Play ("frame 60");
		Kick ("SensorGoal");
		Kick ("SensorPerfect");
		Assert.False (Shown ("play_balls3"));
		// The miss hides play_balls2, and the test expects only the third perfect after it to
		// bring it back.
		Kick ("sensor_miss");
		Kick ("SensorPerfect");
		Kick ("SensorPerfect");
		Assert.False (Shown ("play_balls2"));
		Kick ("SensorPerfect");
		Assert.True (Shown ("play_balls2"));
		Assert.False (Shown ("play_balls3"));
		// Nine perfects earn three balls, but the HUD holds five, so four misses leave one and the
		// fifth ends the game.
		for (int i = 0; i < 9; i++)
			Kick ("SensorPerfect");
		Assert.Equal (5, Enumerable.Range (0, 5).Count (i => Shown ("play_balls" + i)));
		for (int i = 0; i < 4; i++)
			Kick ("sensor_miss");
		Assert.False (Shown ("panel_game_over"));
		Kick ("sensor_miss");
		Assert.True (Shown ("panel_game_over"));
	}

	[Fact]
	public void AScoreNotAboveTheHighScoreIsNotSent () {
		PlayerPrefs.SetInt ("high_score", 1);
		StartGame ();
		string said = ScoreOneAndLose ();
		Assert.Equal ("YOU SCORED", TextOf ("text_scored").text);
		Assert.Equal (Color.white, TextOf ("text_scored").color);
		Assert.Equal ("pixel_red", Find ("text_scored_bg").GetComponent<Image> ().overrideSprite.name);
		Assert.DoesNotContain ("sending score", said);
		Assert.Equal (1, PlayerPrefs.GetInt ("high_score"));
	}

	[Theory]
	[InlineData (9, 0)]
	[InlineData (29, 2)]
	[InlineData (50, 5)]
	public void GameOverUnlocksABallAboveEachTenOfTheTotal (int saved, int unlocked) {
		PlayerPrefs.SetInt ("total_score", saved);
		StartGame ();
		// Locks are set after StartGame's load, which can clear them; new totals of 10, 30 and 51
		// unlock 0, 2 and 5 balls, one for each multiple of ten strictly below the total.
		for (int i = 1; i <= 5; i++)
			PlayerPrefs.SetInt ("locked_" + i, 1);
		ScoreOneAndLose ();
		Assert.Equal (saved + 1, PlayerPrefs.GetInt ("total_score"));
		Assert.Equal (unlocked, Enumerable.Range (1, 5).Count (i => PlayerPrefs.GetInt ("locked_" + i) == 0));
	}

	[Fact]
	public void TheHintClimbsFourTimesThenHides () {
		StartGame ();
		Play ("frame 75");
		Assert.Equal (0, Find ("hand").transform.localPosition.y);
		Play ("frame 227");
		Assert.Equal (300, Find ("hand").transform.localPosition.y);
		Assert.True (Shown ("hand"));
		Play ("frame 1");
		Assert.False (Shown ("hand") || Shown ("arrow"));
	}

	[Fact]
	public void WindHudShowsTheSizeTheArrowBySignAndTurnsTheVane () {
		StartGame ();
		// -2.6 rounds to -3: the text shows 3, the vane turns 3, and a negative wind leaves the
		// arrow at 0; a positive one turns it to 180, and wind that rounds to 0 hides it.
		Flick.hWindValue = -2.6f;
		float z = Find ("image_wind_rotate").transform.eulerAngles.z;
		Play ("frame 1");
		Assert.Equal ("3", TextOf ("text_wind").text);
		Assert.True (Shown ("image_wind_arrow"));
		Assert.Equal (0, Find ("image_wind_arrow").transform.rotation.z);
		Assert.Equal (z + 3, Find ("image_wind_rotate").transform.eulerAngles.z);
		Flick.hWindValue = 4;
		Play ("frame 1");
		Assert.Equal (180, Find ("image_wind_arrow").transform.rotation.z);
		Flick.hWindValue = 0.4f;
		Play ("frame 1");
		Assert.False (Shown ("image_wind_arrow"));
	}
}
