// The example: plays the host's part. It loads the Menu scene, then turns each line that it reads
// into the click, slider move, key, aim or game time that a player gives (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Game {
	public static void Main() {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start();
		for (string line; !Host.quit && (line = Console.ReadLine()) != null;) {
			Command(line);
		}
	}

	public static void Start() {
		Scenes.Register();
		// The scene loads at the end of the first frame; its scripts start on the next one.
		Application.LoadLevel("Menu");
		Host.Step();
		Host.Step();
	}

	public static void Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) {
			return;
		}
		Host.Print("> " + string.Join(" ", words));
		bool numbered = float.TryParse(words.Last(), NumberStyles.Float, CultureInfo.InvariantCulture, out float number);
		GameObject target;
		if (words[0] == "wait" && words.Length == 2 && numbered) {
			Host.Run(number);
		} else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], true, out KeyCode key)) {
			Host.Press(key);
			Host.Step();
		} else if (words[0] == "show" && words.Length == 1) {
			Show();
		} else if (words[0] == "slide" && words.Length == 3 && numbered) {
			if ((target = Find(words[1])) && target.GetComponent<UISlider>()) {
				target.GetComponent<UISlider>().value = number;
			} else if (target) {
				Host.Print(words[1] + " has no slider");
			}
		} else if (words[0] == "aim" && words.Length == 2) {
			if (target = Find(words[1])) {
				Camera.main.transform.LookAt(target.transform);
			}
		} else if (words.Length == 2 || words.Length == 3 && numbered) {
			if (target = Find(words[0])) {
				target.SendMessage(words[1], words.Length == 3 ? (object)number : null);
			}
		} else {
			Host.Print("unknown command: " + line.Trim());
		}
	}

	// A name finds an active object, or a copy of a prefab by that name.
	static GameObject Find(string name) {
		GameObject found = GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");
		if (!found) {
			Host.Print("no active object named " + name);
		}
		return found;
	}

	// The preferences, then each active object but the spawn points, under its parent.
	static void Show() {
		Host.Print("prefs: " + string.Join(", ", Host.Prefs.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value)));
		Show(null, "");
	}

	static void Show(Transform parent, string indent) {
		foreach (GameObject g in Host.Objects.Where(g => g.transform.parent == parent && !g.GetComponent<DrawGizmosOnEditor>())) {
			UILabel label = g.GetComponent<UILabel>();
			UISprite sprite = g.GetComponent<UISprite>();
			UISlider slider = g.GetComponent<UISlider>();
			UIButton button = g.GetComponent<UIButton>();
			AudioSource audio = g.GetComponent<AudioSource>();
			Host.Print(indent + g.name + (label ? " text \"" + label.text + "\"" : "") + (sprite ? " sprite " + sprite.spriteName : "")
				+ (slider ? " value " + slider.value : "") + (button ? " sprite " + button.normalSprite : "") + (audio ? " volume " + audio.volume : ""));
			Show(g.transform, indent + "  ");
		}
	}
}
