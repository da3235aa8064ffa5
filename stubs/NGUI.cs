// Stand-in for the NGUI toolkit: the widgets, tweens and helpers that src/ calls,
// with no drawing (art is blank). Not NGUI's code.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour {
}

public class UIPanel : MonoBehaviour {
}

public class UILabel : MonoBehaviour {
	public string text = string.Empty;
}

public class UISprite : MonoBehaviour {
	public string spriteName = string.Empty;
	public float fillAmount = 1f;

	public void ChangeSprite(string name) {
		spriteName = name;
	}
}

public class UIImageButton : MonoBehaviour {
}

// A click on its object sends ButtonMessage with the object upward, to the screen's script.
public class UIButtonMessage : MonoBehaviour {
	public void OnClick() {
		gameObject.SendMessageUpwards("ButtonMessage", gameObject);
	}
}

public class UISlider : MonoBehaviour {
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	float value = 1f;

	public float sliderValue {
		get { return value; }
		set {
			if (this.value == value)
				return;
			this.value = value;
			if (eventReceiver != null)
				eventReceiver.SendMessage(functionName, value);
		}
	}
}

// Plays when it starts and on Toggle or Play, and finishes on the next frame whatever
// Time.timeScale is, then sends callWhenFinished to eventReceiver.
public class UITweener : MonoBehaviour {
	public GameObject eventReceiver;
	public string callWhenFinished;
	float factor;
	bool forward = true;
	bool playing;

	void Start() {
		Play(true);
	}

	void Update() {
		if (!playing)
			return;
		playing = false;
		factor = forward ? 1f : 0f;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this);
	}

	public void Play(bool forward) {
		this.forward = forward;
		playing = true;
	}

	public void Toggle() {
		Play(!forward);
	}

	public void Reset() {
		factor = forward ? 0f : 1f;
	}
}

public class TweenScale : UITweener {
}

public class TweenAlpha : UITweener {
}

public static class NGUITools {
	public static void Destroy(Object obj) {
		Object.Destroy(obj);
	}
}

// Reads "key = value" lines of the language file of that name from Resources.
public class Localization : MonoBehaviour {
	public string startingLanguage = "Chinese";
	Dictionary<string, string> dictionary;

	public string Get(string key) {
		if (dictionary == null) {
			dictionary = new Dictionary<string, string>();
			foreach (string line in ((TextAsset)Resources.Load(startingLanguage, typeof(TextAsset))).text.Split('\n'))
				if (line.Contains("="))
					dictionary[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
		}
		string value;
		return dictionary.TryGetValue(key, out value) ? value : key;
	}
}
