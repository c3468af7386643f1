using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test loads the scene as the start does and plays the start's commands through it.
public abstract class SceneTest : IDisposable {
	// WWW reads http_proxy once: every game sends through this port, where the leaderboard stand-in
	// listens only during its own test, so elsewhere a send finds no server.
	protected static readonly int port;
	readonly StringWriter output = new StringWriter ();
	readonly TextWriter console = Console.Out;

	static SceneTest () {
		TcpListener listener = new TcpListener (IPAddress.Loopback, 0);
		listener.Start ();
		port = ((IPEndPoint) listener.LocalEndpoint).Port;
		listener.Stop ();
		Environment.SetEnvironmentVariable ("http_proxy", "http://127.0.0.1:" + port);
	}

	protected SceneTest () {
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Console.SetOut (output);
	}

	public void Dispose () { Console.SetOut (console); }

	// Runs the commands and answers all printed since the last call.
	protected string Play (params string[] lines) {
		foreach (string line in lines)
			Host.Run (line);
		string said = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return said;
	}

	protected void SavePlayer () {
		PlayerPrefs.SetString ("leaderboard_name", "Kim");
		PlayerPrefs.SetString ("leaderboard_email", "kim@example.org");
	}

	protected void StartGame () {
		Host.Load ();
		Play ("UI ButtonSubmitCancel", "UI ButtonPlay", "UI GameStart");
	}

	protected string Kick (string sensor) { return Play ("flick 0 0 0 100", sensor + " OnTriggerEnter"); }

	// A goal, then the three starting balls missed: game over with a score of 1. Answers the last kick's output.
	protected string ScoreOneAndLose () {
		Kick ("SensorGoal");
		Kick ("sensor_miss");
		Kick ("sensor_miss");
		return Kick ("sensor_miss");
	}

	protected static GameObject Find (string name) { return Host.Find (name); }
	protected static bool Shown (string name) { return Host.Visible (Host.Find (name)); }
	protected static Text TextOf (string name) { return Find (name).GetComponent<Text> (); }
	protected static Text Label (string name) { return Find (name).transform.FindChild ("Text").GetComponent<Text> (); }
	protected static FlickManager Flick { get { return Find ("game").GetComponent<FlickManager> (); } }
}
