// Does the Unity engine's part for src/game.cs: makes the script with its inspector values, then
// runs its frames and delivers its clicks from commands typed one a line.
using System;
using UnityEngine;

var g = new game { timeLeft = 90, timerDelay = 5, accel = new GameObject(), brake = new GameObject(), brake2 = new GameObject(), bgtexture = new Texture2D() };
// Gives every public GUIStyle field a style named after the field, so each printed item ends with
// the name of the field it was drawn with.
foreach (var f in typeof(game).GetFields())
	if (f.FieldType == typeof(GUIStyle)) f.SetValue(g, new GUIStyle { name = f.Name });
g.Awake();
g.Start();
string line;
// Input stops being read once the script asks for a level, because LoadLevel sets levelLoaded.
while (Application.levelLoaded == null && (line = Console.ReadLine()) != null) {
	var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	string cmd = w.Length > 0 ? w[0] : "";
	float a = 0, b = 0;
	int i = 0, j = 0;
	// A "call" names any public method of game that takes no parameters, and a "pref" key can be
	// any word; a bad line only prints the usage text.
	bool ok = cmd switch {
		"wait" => w.Length == 2 && float.TryParse(w[1], out a),
		"click" => w.Length == 3 && float.TryParse(w[1], out a) && float.TryParse(w[2], out b),
		"screen" => w.Length == 3 && int.TryParse(w[1], out i) && int.TryParse(w[2], out j),
		"pref" => w.Length == 3 && int.TryParse(w[2], out i),
		"call" => w.Length == 2 && typeof(game).GetMethod(w[1], Type.EmptyTypes) != null,
		_ => false
	};
	if (!ok) {
		Console.WriteLine("commands: wait S | click X Y | screen W H | pref KEY N | call NAME");
		continue;
	}
	if (cmd == "click") GUI.click = (a, b);
	if (cmd == "screen") { Screen.width = i; Screen.height = j; }
	if (cmd == "pref") PlayerPrefs.SetInt(w[1], i);
	if (cmd == "call") typeof(game).GetMethod(w[1], Type.EmptyTypes).Invoke(g, null);
	// Runs at 60 frames a second, so "wait 1.5" runs 90 frames and "wait 0" runs none; every other
	// command runs one frame, which uses up its click and redraws.
	int frames = cmd == "wait" ? (int)Math.Round(a * 60) : 1;
	for (int n = 0; n < frames && Application.levelLoaded == null; n++) {
		// Scaling by timeScale makes a paused frame last zero seconds, and FixedUpdate is skipped
		// while paused.
		Time.deltaTime = Time.timeScale / 60f;
		g.Update();
		if (Time.timeScale != 0) g.FixedUpdate();
		// Clearing before OnGUI keeps only the last frame's items, and dropping the click
		// afterwards stops a missed click carrying into the next frame.
		GUI.drawn.Clear();
		g.OnGUI();
		GUI.click = null;
	}
	foreach (var d in GUI.drawn) Console.WriteLine(d);
	Console.WriteLine("controls active: accel " + g.accel.activeSelf + ", brake " + g.brake.activeSelf + ", brake2 " + g.brake2.activeSelf + "; timeScale " + Time.timeScale);
	if (Application.urlOpened != null) Console.WriteLine("opened " + Application.urlOpened);
	// Cleared so that each opened address is printed once.
	Application.urlOpened = null;
	if (Application.levelLoaded != null) Console.WriteLine("loaded level " + Application.levelLoaded + ", Restart " + PlayerPrefs.GetInt("Restart"));
}
