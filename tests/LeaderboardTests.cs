/*
 * Starts a leaderboard server script with python3 on the test's port and seeds it with two scores
 * over HTTP. It then plays a game that scores one and loses, and checks that the score is
 * submitted and the rows show the standings.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LeaderboardTests : SceneTest {
	[Fact]
	public async Task AHighScoreIsSubmittedAndTheRowsShowTheStandings () {
		ProcessStartInfo start = new ProcessStartInfo ("python3", "leaderboard.py " + port) { RedirectStandardOutput = true, WorkingDirectory = AppContext.BaseDirectory };
		using Process server = Process.Start (start);
		try {
			// Reading the server's first line of output waits until it has started before any
			// request.
			server.StandardOutput.ReadLine ();
			using HttpClient client = new HttpClient ();
			foreach (string entry in new[] { "name=Ann&email=ann@x.org&score=5", "name=Bob&email=bob@x.org&score=0" })
				await client.GetStringAsync ("http://127.0.0.1:" + port + "/game/leaderboard.php?action=submit&" + entry);

			SavePlayer ();
			PlayerPrefs.SetString ("leaderboard_industry_name", "Coaching");
			StartGame ();
			string said = ScoreOneAndLose ();
			Assert.Contains ("?action=submit&name=Kim&email=kim%40example.org&industry=Coaching&score=1&ios=0", said);
			Assert.DoesNotContain ("no response", said);
			Assert.True (Shown ("button_quit"));

			// Scores 5, 1 and 0 fill rows 0 to 2 in order and leave row 3 hidden; the player's row
			// 1 reads rank 2 and is red, row 2 gray, row 0 plain.
			Assert.Contains ("Ann|5,Kim|1,Bob|0", Play ("UI ButtonQuit", "UI UpdateLeaderboard"));
			Assert.True (Shown ("panel_leaderboard") && Shown ("leaderboard_rows2"));
			Assert.False (Shown ("leaderboard_rows3"));
			Assert.Equal ("2 Kim", TextOf ("leaderboard_names1").text);
			Assert.Equal ("1", TextOf ("leaderboard_scores1").text);
			Assert.Null (Find ("leaderboard_rows0").GetComponent<Image> ().overrideSprite);
			Assert.Equal ("pixel_red", Find ("leaderboard_rows1").GetComponent<Image> ().overrideSprite.name);
			Assert.Equal ("pixel_gray", Find ("leaderboard_rows2").GetComponent<Image> ().overrideSprite.name);

			Play ("UI ButtonLeaderboardClose");
			Assert.False (Shown ("panel_leaderboard"));
		} finally {
			// In finally, so the server stops even when an assert fails.
			server.Kill ();
		}
	}
}
