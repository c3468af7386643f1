// The start: the host's part that Unity plays. It loads the scene (the objects that the scripts' fields name,
// in a plain hierarchy), sends the scripts their messages frame by frame, and hands on the player's input as
// typed commands, one a line, each followed by a frame (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Host {
	/// <summary>
	/// Each string is a parent followed by its children, matched by name with trailing digits cut,
	/// so "industries" takes industries0 to industries27.
	/// </summary>
	static readonly string[] contents = {
		"panel_submit input_email input_name input_industry text_submit_message button_industry",
		"panel_selector image_locked",
		"panel_game_over text_scored text_scored_bg text_scored_value text_sending button_quit",
		"panel_pause text_scored_pause text_scored_value_pause",
		"panel_industry industries",
		"panel_balls play_balls",
		"panel_leaderboard leaderboard_rows",
		"panel_social button_facebook button_twitter",
		"image_wind image_wind_rotate image_wind_arrow",
		"game game_balls SensorGoal SensorPerfect sensor_miss",
	};
	// Inactive at load, by the start of their names; the balls HUD starts with UIMain's three balls.
	static readonly string[] hidden = { "panel_", "cam_selector", "balls", "hand", "arrow", "icon_", "text_sending", "text_submit_message", "game_balls", "leaderboard_rows", "play_balls3", "play_balls4" };
	/// <summary>
	/// Sizes of UIMain's GameObject[] fields; an array not listed gets 10, each object named by
	/// field and index, e.g. balls0 to balls5.
	/// </summary>
	static readonly Dictionary<string, int> lengths = new Dictionary<string, int> { { "balls", 6 }, { "game_balls", 6 }, { "play_balls", 5 }, { "industries", 28 } };

	public static List<GameObject> scene;
	/// <summary>
	/// Objects that have had Start since the last Load; it is renewed with the scene, so a reloaded
	/// scene starts every object again.
	/// </summary>
	static HashSet<GameObject> started;

	static void Main () {
		Load ();
		string line;
		while ((line = Console.ReadLine ()) != null)
			if (line.Trim () != "")
				Run (line);
	}

	public static GameObject Find (string name) { return scene.FirstOrDefault (o => o.name == name); }

	public static bool Visible (GameObject o) {
		for (Transform t = o.transform; t != null; t = t.parent)
			if (!t.gameObject.active)
				return false;
		return true;
	}

	/// <summary>
	/// Appends to scene, so Frame visits objects in the order they were made; the hidden prefixes
	/// mean "balls" hides balls0 to balls5, while "play_balls3" hides only that one.
	/// </summary>
	static GameObject Add (string name, params Type[] components) {
		GameObject o = new GameObject (name);
		foreach (Type type in components)
			o.AddComponent (type);
		o.active = !hidden.Any (name.StartsWith);
		scene.Add (o);
		return o;
	}

	/// <summary>
	/// Checked top down, so text_scored_bg gets an Image before the text_ rule, and
	/// leaderboard_rows an Image before the leaderboard_ rule; names that match nothing get only
	/// their Transform.
	/// </summary>
	static Type[] Parts (string name) {
		if (name == "cam") return new[] { typeof (AudioSource), typeof (BlurOptimized), typeof (ScreenOverlay) };
		if (name == "game") return new[] { typeof (FlickManager) };
		if (name == "sensor_miss") return new[] { typeof (SensorMiss) };
		if (name == "balls") return new[] { typeof (Rigidbody), typeof (Renderer), typeof (Rotate) };
		if (name == "game_balls") return new[] { typeof (Rigidbody) };
		if (name.StartsWith ("input_")) return new[] { typeof (InputField) };
		if (name.StartsWith ("icon_") || name == "leaderboard_rows" || name == "text_scored_bg") return new[] { typeof (Image) };
		if (name.StartsWith ("text_") || name.StartsWith ("leaderboard_")) return new[] { typeof (Text) };
		return new Type[0];
	}

	static void Label (GameObject o, string label) {
		GameObject text = Add ("Text", typeof (Text));
		text.GetComponent<Text> ().text = label;
		text.transform.parent = o.transform;
	}

	// Loads a fresh scene: Awake on every object, then a frame. PlayerPrefs and Time stay.
	public static void Load () {
		scene = new List<GameObject> ();
		started = new HashSet<GameObject> ();
		GameObject ui = Add ("UI", typeof (UIMain), typeof (AudioSource));
		UIMain main = ui.GetComponent<UIMain> ();
		// Only fields declared on UIMain itself are filled: a GameObject field gets a new object,
		// an array gets its length of them, and any other field gets a new instance named after
		// it, which must be a UnityEngine.Object with a public parameterless constructor or the
		// load throws.
		foreach (FieldInfo field in typeof (UIMain).GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			if (field.FieldType == typeof (GameObject))
				field.SetValue (main, Add (field.Name, Parts (field.Name)));
			else if (field.FieldType == typeof (GameObject[]))
				field.SetValue (main, Enumerable.Range (0, lengths.GetValueOrDefault (field.Name, 10)).Select (i => Add (field.Name + i, Parts (field.Name))).ToArray ());
			else {
				UnityEngine.Object placeholder = (UnityEngine.Object) Activator.CreateInstance (field.FieldType);
				placeholder.name = field.Name;
				field.SetValue (main, placeholder);
			}
		}
		// The game's frame comes first: the UI shows what FlickManager did in that frame.
		scene.Remove (main.game);
		scene.Insert (0, main.game);
		GameObject goal = Add ("SensorGoal", typeof (SensorGoal)), perfect = Add ("SensorPerfect", typeof (SensorGoal));
		foreach (GameObject sensor in new[] { goal, perfect }) {
			SensorGoal s = sensor.GetComponent<SensorGoal> ();
			s.ui = ui;
			s.game = main.game;
			s.sensor_other = sensor == goal ? perfect : goal;
		}
		main.sensor_miss.GetComponent<SensorMiss> ().ui = ui;
		main.sensor_miss.GetComponent<SensorMiss> ().game = main.game;
		// Must be set before the first frame, because FlickManager's Start calls NextKick, which
		// walks this array.
		main.game.GetComponent<FlickManager> ().sensors = new[] { goal, perfect, main.sensor_miss };
		Add ("button_facebook", typeof (FacebookButton), typeof (ButtonClick));
		Add ("button_twitter", typeof (TwitterButton), typeof (ButtonClick));

		Label (main.button_industry, "");
		// Index 27, the 28th entry, is labelled Other; the others read Industry 1 to Industry 27.
		for (int i = 0; i < main.industries.Length; i++)
			Label (main.industries[i], i + 1 == 28 ? "Other" : "Industry " + (i + 1));
		for (int i = 0; i < main.leaderboard_rows.Length; i++) {
			// Needs at least as many name and score objects as rows; all three arrays default to
			// 10.
			main.leaderboard_names[i].transform.parent = main.leaderboard_rows[i].transform;
			main.leaderboard_scores[i].transform.parent = main.leaderboard_rows[i].transform;
		}
		foreach (string line in contents) {
			string[] names = line.Split (' ');
			foreach (GameObject o in scene)
				if (names.Skip (1).Contains (o.name.TrimEnd ("0123456789".ToCharArray ())))
					o.transform.parent = Find (names[0]).transform;
		}

		foreach (GameObject o in scene.ToArray ())
			o.SendMessage ("Awake");
		Frame ();
	}

	// Start before an object's first Update, then Update on every object that is active with its parents.
	public static void Frame () {
		foreach (GameObject o in scene.ToArray ())
			if (Visible (o)) {
				// True only the first time, so Start runs once per object per Load; an object
				// hidden until later gets Start on its first visible frame.
				if (started.Add (o))
					o.SendMessage ("Start");
				o.SendMessage ("Update");
			}
	}

	/// <summary>
	/// Each command ends with one frame, so "frame 1" runs exactly one and "frame 3" runs two here
	/// plus that closing one; an unknown or hidden target only prints a message before its frame.
	/// </summary>
	public static void Run (string line) {
		string[] words = line.Split (' ');
		if (words[0] == "frame") {
			for (int i = 1; i < int.Parse (words[1]); i++)
				Frame ();
		} else if (words[0] == "show") {
			foreach (GameObject o in scene.Where (Visible))
				Console.WriteLine ((o.name + " " + (o.GetComponent<Text> ()?.text ?? o.GetComponent<InputField> ()?.text)).TrimEnd ());
		} else if (words[0] == "flick") {
			// The press and the release sit one frame apart: for "flick 100 100 140 300",
			// FlickManager stores (100, 100) on the press frame and sees a swipe of (40, 200) on
			// the closing frame.
			Input.mousePosition = new Vector3 (float.Parse (words[1]), float.Parse (words[2]), 0);
			Input.pressed = true;
			Frame ();
			Input.pressed = false;
			Input.mousePosition = new Vector3 (float.Parse (words[3]), float.Parse (words[4]), 0);
			Input.released = true;
		} else {
			// The target is the second word after type and the first otherwise; a message gets
			// only the third word, and any later words are dropped.
			string name = words[words[0] == "type" ? 1 : 0];
			GameObject target = Find (name);
			if (target == null || !Visible (target))
				Console.WriteLine (name + " is not in the scene or not active");
			else if (words[0] == "type")
				target.GetComponent<InputField> ().text = string.Join (" ", words.Skip (2));
			else
				target.SendMessage (words[1], words.Length > 2 ? words[2] : null);
		}
		Frame ();
		// Cleared after the closing frame so a release counts in one frame only.
		Input.released = false;
	}
}
