using UnityEngine;
using Xunit;

// The scripts and the engine stand-in keep static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the tests do as the host: build objects as the inspector would, run frames, click.</summary>
static class Play {
	/// <summary>A skin whose custom styles are named "0", "1", ... so a button can be found by its style.</summary>
	public static GUISkin Skin(int count) {
		GUISkin skin = new GUISkin();
		skin.customStyles = new GUIStyle[count];
		for (int i = 0; i < count; i++) {
			skin.customStyles[i] = new GUIStyle { name = i.ToString() };
		}
		return skin;
	}

	/// <summary>An object that wakes only when the test activates it, after setting its fields.</summary>
	public static GameObject Asleep(string name) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>Presses and releases a key, a frame each.</summary>
	public static void Key(KeyCode key) {
		Host.KeyDown(key);
		Host.Frame();
		Host.KeyUp(key);
		Host.Frame();
	}

	public static void Frames(int count, float seconds = 0.02f) {
		for (int i = 0; i < count; i++) {
			Host.Frame(seconds);
		}
	}

	/// <summary>Clicks the nth button that the last frame drew with this style or text, then runs a frame.</summary>
	public static void Click(GUIStyle style, int nth = 0) {
		Host.Click(Host.drawn.FindAll(d => d.kind == "Button" && d.style == style)[nth].rect.center);
		Host.Frame();
	}

	public static void Click(string text) {
		Host.Click(Host.drawn.Find(d => d.kind == "Button" && d.text == text).rect.center);
		Host.Frame();
	}

	public static bool Shows(string text) {
		return Host.drawn.Exists(d => d.text == text);
	}

	public static Touch Finger(float x, float y, TouchPhase phase, int id = 0) {
		return new Touch { fingerId = id, position = new Vector2(x, y), phase = phase };
	}
}
