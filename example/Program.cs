// The start: plays the engine's part. It registers the scenes, loads scene 0, then does one thing a
// player or the engine does for each line of standard input, until the input ends.
using System;
using System.Globalization;
using UnityEngine;

Scenes.Register();
Application.LoadLevel(0);
Engine.Frame();
string line;
while ((line = Console.ReadLine()) != null) {
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try {
		switch (w[0]) {
		case "press": Engine.Press(Key(w[1])); Engine.Frame(); break;
		case "hold":
			for (int i = 0; i < int.Parse(w[2]); i++) { Engine.Hold(Key(w[1])); Engine.Frame(); }
			break;
		case "click": Engine.Click(Number(w[1]), Number(w[2])); Engine.Frame(); break;
		case "wait": Engine.Frame((int)Math.Round(Number(w[1]) / Engine.Step)); break;
		case "load": Application.LoadLevel(w[1]); Engine.Frame(); break;
		case "trigger": Engine.Trigger(Find(w[1]), Find(w[2])); Engine.Frame(); break;
		case "look": Console.WriteLine(Engine.Describe(Find(w[1]))); break;
		case "prefs": foreach (var p in Engine.Prefs) Console.WriteLine(p.Key + " = " + p.Value); break;
		case "labels": foreach (var l in Engine.Labels) Console.WriteLine("\"" + l.text + "\" at " + l.rect); break;
		default: throw new FormatException();
		}
	} catch (Exception) {
		Console.WriteLine("takes: press KEY | hold KEY FRAMES | click X Y | wait SECONDS | load SCENE | trigger OBJECT OTHER | look OBJECT | prefs | labels");
	}
}

static KeyCode Key(string name) { return Enum.Parse<KeyCode>(name, true); }
static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
static GameObject Find(string name) { return GameObject.Find(name) ?? throw new ArgumentException(name); }
