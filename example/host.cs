using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the main menu, runs frames of 1/60 s on each input line and
/// prints what the screen would show after it.
/// </summary>
public static class host {

	public const float frameLength = 1f / 60f;

	public static void Main() {
		Console.Write(start());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Console.Write(run(line));
		}
	}

	// Loads the main menu first and returns its screen.
	public static string start() {
		Engine.quit = false;
		Time.timeScale = 1;
		scenes.register();
		Engine.LoadLevel("MainMenu");
		return run("1");
	}

	// One input line: "N [KEY ...]" runs N frames holding those keys, "click NAME" clicks a shown
	// button in one frame. Returns the screen after it.
	public static string run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 2 && words[0] == "click") {
			foreach (KeyValuePair<GameObject, Action> b in scenes.buttons) {
				if (b.Key != null && b.Key.name == words[1] && b.Key.activeInHierarchy) {
					frames(1, new List<KeyCode>(), 0, b.Value);
					return screen();
				}
			}
			return "no button " + words[1] + " shown\n";
		}
		int count;
		if (words.Length == 0 || !int.TryParse(words[0], out count) || count < 0) {
			return "? " + line + "\n";
		}
		List<KeyCode> keys = new List<KeyCode>();
		float mouseX = 0;
		for (int i = 1; i < words.Length; i++) {
			KeyCode key;
			if (words[i].StartsWith("MouseX=")
				&& float.TryParse(words[i].Substring(7), NumberStyles.Float, CultureInfo.InvariantCulture, out mouseX)) {
				continue;
			}
			if (!Enum.TryParse(words[i], out key) || key == KeyCode.None) {
				return "? " + words[i] + "\n";
			}
			keys.Add(key);
		}
		frames(count, keys, mouseX, null);
		return screen();
	}

	// A level is shown from its own first frame: when the last frame loads one, that frame runs too.
	static void frames(int count, List<KeyCode> keys, float mouseX, Action click) {
		for (int i = 0; i < count && !Engine.quit; i++) {
			int loads = Engine.loads;
			Input.Set(keys, mouseX);
			Engine.Frame(frameLength, click);
			if (i == count - 1 && Engine.loads != loads && !Engine.quit) {
				Input.Set(click == null ? keys : new List<KeyCode>(), mouseX);
				Engine.Frame(frameLength);
			}
		}
	}

	// The level and its time, the cursor, panels and buttons shown, texts, bars, icons, the camera
	// that is on, and each character with x, z and facing; "*" marks the player under control.
	public static string screen() {
		StringBuilder s = new StringBuilder();
		s.Append("== ").Append(Application.loadedLevelName).Append(" t=").Append(number(Time.timeSinceLevelLoad))
			.Append(" cursor ").Append(Cursor.visible ? "shown" : "hidden").Append(Engine.quit ? " (quit)" : "").Append('\n');
		StringBuilder shown = new StringBuilder();
		StringBuilder texts = new StringBuilder();
		StringBuilder bars = new StringBuilder();
		StringBuilder characters = new StringBuilder();
		foreach (KeyValuePair<GameObject, Action> b in scenes.buttons) {
			if (b.Key != null && b.Key.activeInHierarchy) {
				shown.Append(' ').Append(path(b.Key));
			}
		}
		foreach (GameObject go in Engine.SceneObjects()) {
			if (!go.activeInHierarchy) {
				continue;
			}
			if (go.GetComponent<Text>() != null) {
				texts.Append(' ').Append(go.name).Append("=\"").Append(go.GetComponent<Text>().text).Append('"');
			}
			if (go.GetComponent<Image>() != null) {
				bars.Append(' ').Append(path(go)).Append('=').Append(go.GetComponent<Image>().fillAmount.ToString("0.####", CultureInfo.InvariantCulture));
			}
			if (go.GetComponent<RawImage>() != null) {
				Color c = go.GetComponent<RawImage>().color;
				bars.Append(' ').Append(go.name).Append('=').Append(c.r == 1 && c.g == 0 && c.b == 0 ? "red" : c.r == 1 && c.g == 1 && c.b == 1 ? "white" : "other");
			}
			if (go.GetComponent<Camera>() != null && go.GetComponent<Camera>().isActiveAndEnabled) {
				texts.Append(" camera=").Append(path(go));
			}
			if (go.tag == "Player" || go.tag == "enemy" || go.name == "uiBGMain") {
				NavMeshAgent agent = go.GetComponent<NavMeshAgent>();
				Vector3 f = go.transform.forward;
				double facing = (Math.Atan2(f.x, f.z) * 180 / Math.PI + 360) % 360;
				characters.Append(go.tag == "Player" && !agent.isActiveAndEnabled ? "* " : "  ").Append(go.name)
					.Append(" x=").Append(number(go.transform.position.x)).Append(" z=").Append(number(go.transform.position.z))
					.Append(" facing=").Append(Math.Round(facing) % 360).Append('\n');
			}
		}
		s.Append("buttons:").Append(shown).Append('\n');
		s.Append("hud:").Append(texts).Append('\n');
		s.Append("bars:").Append(bars).Append('\n');
		return s.Append(characters).ToString();
	}

	static string path(GameObject go) {
		Transform parent = go.transform.parent;
		return parent == null ? go.name : path(parent.gameObject) + "/" + go.name;
	}

	static string number(float value) {
		return value.ToString("0.00", CultureInfo.InvariantCulture);
	}
}
