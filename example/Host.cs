// The host's side of the game: registers a builder for each scene and Resources path (the methods marked
// [Scene] and [Prefab] in this program), loads the first scene and turns typed commands into what the
// device and NGUI's UICamera would hand the game, running frames between them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public class Host {
	// The first scene of the build (index 0): PreloadManager and the persistent managers.
	public const string FirstScene = "PreloadScene";

	public bool Finished { get; private set; }

	public void Start() {
		EngineHost.Reset();
		foreach (Type type in typeof(Host).Assembly.GetTypes()) {
			foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)) {
				SceneAttribute scene = method.GetCustomAttribute<SceneAttribute>();
				if (scene != null) {
					EngineHost.RegisterScene(scene.Name, (Action)Delegate.CreateDelegate(typeof(Action), method));
				}
				PrefabAttribute prefab = method.GetCustomAttribute<PrefabAttribute>();
				if (prefab != null) {
					EngineHost.RegisterPrefab(prefab.Path, (Func<UnityEngine.Object>)Delegate.CreateDelegate(typeof(Func<UnityEngine.Object>), method));
				}
			}
		}
		Application.LoadLevel(FirstScene);
		EngineHost.Step();
	}

	// The game ends (the end of the input, `quit`, or Application.Quit): the engine sends OnApplicationQuit once.
	public void Stop() {
		if (!Finished) {
			EngineHost.SendApplicationQuit();
			Finished = true;
		}
	}

	public string Execute(string line) {
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) {
			return "";
		}
		string result = "";
		switch (words[0]) {
		case "wait":
			EngineHost.Run(Number(words, 1));
			break;
		case "show":
			return Show();
		case "quit":
			Stop();
			return "";
		case "pause":
			EngineHost.SendApplicationPause(true);
			break;
		case "resume":
			EngineHost.SendApplicationPause(false);
			break;
		case "key":
			if (words.Length < 2 || words[1] != "escape") {
				return "usage: key escape";
			}
			Input.PressKey(KeyCode.Escape);
			break;
		case "aim":
			Input.SetAttitude(Quaternion.Euler(Number(words, 1), Number(words, 2), Number(words, 3)));
			break;
		case "touch":
			Vector2 point = new Vector2(Number(words, 1), Number(words, 2));
			Input.SetTouches(new Touch(point, TouchPhase.Began));
			EngineHost.Step();
			Input.SetTouches(new Touch(point, TouchPhase.Ended));
			EngineHost.Step();
			Input.SetTouches();
			break;
		case "click":
		case "press":
		case "release":
		case "drag":
		case "submit":
		case "select":
			result = Send(words);
			break;
		default:
			return "unknown command: " + words[0];
		}
		EngineHost.Step();
		return Finish(result);
	}

	// NGUI's UICamera sends its messages to the object whose enabled collider is under the finger.
	private string Send(string[] words) {
		if (words.Length < 2) {
			return "usage: " + words[0] + " NAME";
		}
		// A touch (all but submit and select) needs an enabled collider.
		bool touch = words[0] != "submit" && words[0] != "select";
		GameObject target = null;
		// `click NAME N` (or press, release, drag): the Nth active object of that name, as clones share their name.
		int nth;
		if (words.Length == 3 && touch && int.TryParse(words[2], out nth)) {
			foreach (GameObject go in EngineHost.SceneObjects) {
				if (go.name == words[1] && go.active && --nth == 0) {
					target = go;
					break;
				}
			}
		} else {
			target = GameObject.Find(words[1]);
		}
		if (target == null) {
			return "no active object " + words[1];
		}
		Collider collider = target.GetComponent<Collider>();
		if (touch && (collider == null || !collider.enabled)) {
			return words[1] + " has no enabled collider";
		}
		string rest = words.Length > 2 ? string.Join(" ", words, 2, words.Length - 2) : "";
		switch (words[0]) {
		case "click":
			EngineHost.Tap(target);
			break;
		case "press":
			target.SendMessage("OnPress", true);
			break;
		case "release":
			target.SendMessage("OnPress", false);
			break;
		case "drag":
			target.SendMessage("OnDrag", new Vector2(Number(words, 2), Number(words, 3)));
			break;
		case "submit":
			UIInput input = target.GetComponent<UIInput>();
			if (input == null) {
				return words[1] + " has no UIInput";
			}
			input.text = rest;
			target.SendMessage("OnSubmit");
			break;
		case "select":
			UIPopupList popup = target.GetComponent<UIPopupList>();
			if (popup == null) {
				return words[1] + " has no UIPopupList";
			}
			popup.selection = rest;
			break;
		}
		return "";
	}

	private string Finish(string result) {
		if (EngineHost.QuitRequested) {
			Stop();
			return result + (result.Length > 0 ? "\n" : "") + "the game has quit";
		}
		return result;
	}

	// The scene's name, then every active UILabel as `path: text`.
	private string Show() {
		StringBuilder text = new StringBuilder("scene: " + Application.loadedLevelName);
		foreach (GameObject go in EngineHost.SceneObjects) {
			UILabel label = go.GetComponent<UILabel>();
			if (go.active && label != null && label.enabled) {
				text.Append("\n" + PathOf(go.transform) + ": " + label.text.Replace("\n", "\\n"));
			}
		}
		return text.ToString();
	}

	private static string PathOf(Transform t) {
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	private static float Number(string[] words, int index) {
		float value = 0;
		if (words.Length > index) {
			float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}
		return value;
	}
}
