// The start: does the Unity player's part and no more. It builds what the game's first scene holds,
// steps frames, and turns a user's clicks, keys and slider moves into what NGUI would send.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Game {
	// Enough frames for a click's tweens, coroutines and SDK answers to settle.
	const int frames = 10;

	public static Transform UIParent {
		get { return GameObject.Find("UI Root (2D)").transform.FindChild("Camera").FindChild("UIParent"); }
	}

	public static void Start() {
		GameObject root = new GameObject("UI Root (2D)");
		GameObject camera = new GameObject("Camera");
		camera.transform.parent = root.transform;
		new GameObject("UIParent").transform.parent = camera.transform;
		new GameObject("MultiLanguageMgr").AddComponent<Localization>();
		new GameObject("UnityCallSDK").AddComponent<UnityCallSDK>();
		root.AddComponent<UIManager>();
		Settle();
	}

	public static void Settle() {
		for (int i = 0; i < frames && !Engine.quit; i++)
			Engine.Step();
	}

	// Open screens, topmost (lowest z, then newest) first.
	public static List<Transform> Screens() {
		List<Transform> screens = new List<Transform>();
		for (int i = 0; i < UIParent.childCount; i++)
			if (UIParent.GetChild(i).gameObject.activeSelf)
				screens.Add(UIParent.GetChild(i));
		screens.Reverse();
		return screens.OrderBy(s => s.localPosition.z).ToList();
	}

	// The part named by path ("Close", or "Level_2/SubLevel_1") on the topmost screen that shows it.
	static T Find<T>(string path) where T : Component {
		foreach (Transform screen in Screens())
			foreach (Transform t in Visible(screen))
				if (t.GetComponent<T>() != null && ("/" + Path(t, screen)).EndsWith("/" + path))
					return t.GetComponent<T>();
		return null;
	}

	public static bool Click(string path) {
		UIButtonMessage button = Find<UIButtonMessage>(path);
		if (button == null)
			return false;
		BoxCollider collider = button.GetComponent<BoxCollider>();
		if (collider == null || collider.enabled)
			button.OnClick();
		Settle();
		return true;
	}

	public static void Escape() {
		Input.Release(KeyCode.Escape);
		Settle();
	}

	public static bool Slide(string path, float value) {
		UISlider slider = Find<UISlider>(path);
		if (slider == null)
			return false;
		slider.sliderValue = value;
		Settle();
		return true;
	}

	// One line from the user: a button path, "Escape", or "<slider> <value>".
	public static bool Do(string line) {
		line = line.Trim();
		if (line == "Escape") {
			Escape();
			return true;
		}
		int space = line.LastIndexOf(' ');
		float value;
		if (space > 0 && float.TryParse(line.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			return Slide(line.Substring(0, space), value);
		return Click(line);
	}

	// What each open screen shows: its labels' texts, its sprites' names, its sliders and buttons.
	public static string Show() {
		StringBuilder text = new StringBuilder();
		foreach (Transform screen in Screens()) {
			text.AppendLine("== " + screen.name);
			List<string> buttons = new List<string>();
			foreach (Transform t in Visible(screen)) {
				UILabel label = t.GetComponent<UILabel>();
				UISprite sprite = t.GetComponent<UISprite>();
				UISlider slider = t.GetComponent<UISlider>();
				string path = t == screen ? screen.name : Path(t, screen);
				if (label != null && label.enabled)
					text.AppendLine("  " + path + ": \"" + label.text.Replace("\n", " ") + "\"");
				if (sprite != null && sprite.enabled && sprite.spriteName != string.Empty)
					text.AppendLine("  " + path + ": [" + sprite.spriteName + "]");
				if (slider != null)
					text.AppendLine("  " + path + ": " + slider.sliderValue.ToString(CultureInfo.InvariantCulture));
				if (t.GetComponent<UIButtonMessage>() != null)
					buttons.Add(path);
			}
			if (buttons.Count > 0)
				text.AppendLine("  buttons: " + string.Join(", ", buttons));
		}
		return text.ToString();
	}

	// The objects of a screen a user can see: active, not scaled to nothing, not in a disabled panel.
	static IEnumerable<Transform> Visible(Transform t) {
		UIPanel panel = t.GetComponent<UIPanel>();
		if (!t.gameObject.activeSelf || t.localScale.x == 0 || (panel != null && !panel.enabled))
			yield break;
		yield return t;
		for (int i = 0; i < t.childCount; i++)
			foreach (Transform c in Visible(t.GetChild(i)))
				yield return c;
	}

	static string Path(Transform t, Transform screen) {
		return t == screen ? string.Empty : (t.parent == screen ? t.name : Path(t.parent, screen) + "/" + t.name);
	}
}
