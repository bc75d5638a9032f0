using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the host: builds the splash scene, presses a key, builds the main menu it asks for, clicks
/// the sound button, play and the first level slot, and prints what each step showed.
/// </summary>
static class Program {
	static Dictionary<string, object> saved = new Dictionary<string, object>();

	static void Main() {
		Host.Reset();
		Host.LoadScene(0, "Splash");
		// GoogleAnalyticsV3.instance is read after the splash frames, so this object must exist
		// before the splash wakes.
		new GameObject("GAv3").AddComponent<GoogleAnalyticsV3>();
		GameObject splash = new GameObject("Splash");
		// Kept inactive until its fields are set, because an active object wakes as soon as a
		// component is added.
		splash.SetActive(false);
		splash.AddComponent<AudioSource>();
		TapToContinue tap = splash.AddComponent<TapToContinue>();
		tap.tapBG = new Texture2D(1, 1) { name = "tapBG" };
		tap.click = (AudioClip)Resources.Load("Sounds/Click", typeof(AudioClip));
		splash.SetActive(true);
		Run("splash, 30 frames", 30);
		Console.WriteLine("  analytics: " + string.Join(", ", GoogleAnalyticsV3.instance.logged));
		Host.KeyDown(KeyCode.Space);
		Run("a key pressed", 1);
		Console.WriteLine("  clips played: " + string.Join(", ", splash.audio.played.ConvertAll(c => c.name)));

		// Value throws if the splash never asked for a scene by index.
		Host.LoadScene(Host.levelAsked.Value, "MainMenu");
		GameObject menuObject = new GameObject("Menu");
		menuObject.SetActive(false);
		menuObject.AddComponent<AudioSource>();
		MainMenuScript1 menu = menuObject.AddComponent<MainMenuScript1>();
		menu.bgTexture = new Texture2D(1, 1) { name = "bgTexture" };
		menu.buttonsTexture = new Texture2D(1, 1) { name = "buttonsTexture" };
		menu.help = new Texture2D(1, 1) { name = "help" };
		menu.skin = new GUISkin();
		// Each slot gets its own named style so Click can find a button by its style and Run can
		// print which one was drawn.
		menu.skin.customStyles = new GUIStyle[29];
		for (int i = 0; i < 29; i++) {
			menu.skin.customStyles[i] = new GUIStyle { name = "style " + i };
		}
		menuObject.SetActive(true);
		Run("main menu, 60 frames", 60);
		Click(menu.skin.customStyles[4], "the sound button");
		Click(menu.skin.customStyles[0], "play");
		Click(menu.skin.customStyles[7], "the first level slot");
	}

	/// <summary>One frame takes the click, the next draws the screen it led to.</summary>
	static void Click(GUIStyle style, string what) {
		// The style must have been drawn in the frame Run last played.
		Host.Click(Host.drawn.Find(d => d.style == style).rect.center);
		Run("clicked " + what, 2);
	}

	static void Run(string step, int frames) {
		for (int i = 0; i < frames; i++) {
			Host.Frame();
		}
		Console.WriteLine("== " + step + " (scene " + Application.loadedLevel + " " + Application.loadedLevelName + ")");
		foreach (Drawn d in Host.drawn) {
			// Label order: text if any, else texture name, else style name.
			string what = d.text != null && d.text != "" ? "\"" + d.text + "\"" : d.texture ? d.texture.name : d.style != null ? d.style.name : "";
			Console.WriteLine("  drew " + d.kind + " " + what + " at " + d.rect + (d.color.a < 1f ? " alpha " + d.color.a.ToString("F2") : ""));
		}
		if (Host.levelAsked != null || Host.levelNameAsked != null) {
			Console.WriteLine("  scene asked for: " + (Host.levelAsked != null ? Host.levelAsked.ToString() : Host.levelNameAsked));
		}
		foreach (KeyValuePair<string, object> value in Host.Saved()) {
			object before;
			// Only keys that are new or changed since the previous step are printed.
			if (!saved.TryGetValue(value.Key, out before) || !before.Equals(value.Value)) {
				Console.WriteLine("  saved " + value.Key + " = " + value.Value);
			}
		}
		saved = Host.Saved();
		Console.WriteLine("  listener volume " + AudioListener.volume);
	}
}
