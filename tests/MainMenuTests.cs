/*
 * Tests MainMenuScript1 by clicking the custom styles of a 29-style skin, picked by index through
 * S and checked with Drew against the buttons the last frame drew. Menu builds and starts the menu
 * object, and Picker opens the level picker with style 0. Pick restarts the menu scene with a
 * saved LevelsUnlocked, then presses one picker slot. Music loads a game scene and reports whether
 * soundController started its AudioSource, so a mute set in the menu can be seen in later scenes.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests {
	static GUISkin skin;
	static AudioSource source;
	static MainMenuScript1 menu;

	static GUIStyle S(int i) { return skin.customStyles[i]; }

	static bool Drew(int style) {
		return Host.drawn.Exists(d => d.kind == "Button" && d.style == S(style));
	}

	/// <summary>The menu scene: the menu object with its audio, skin and textures, one frame run.</summary>
	static void Menu() {
		GameObject go = Play.Asleep("Menu");
		source = go.AddComponent<AudioSource>();
		menu = go.AddComponent<MainMenuScript1>();
		menu.skin = skin = Play.Skin(29);
		menu.bgTexture = new Texture2D(4, 4);
		menu.buttonsTexture = new Texture2D(4, 4);
		menu.help = new Texture2D(4, 4);
		go.SetActive(true);
		Host.Frame();
	}

	static void Picker() {
		Play.Click(S(0));
		Host.Frame();
	}

	/// <summary>A menu started again with this much unlocked; the picker opened and a slot pressed.</summary>
	static void Pick(int unlocked, int style) {
		Host.LoadScene(1, "MainMenu");
		// LevelsUnlocked is saved before Menu runs, so the new menu reads it when it starts.
		PlayerPrefs.SetInt("LevelsUnlocked", unlocked);
		Menu();
		Picker();
		Play.Click(S(style));
	}

	static bool Music() {
		Host.LoadScene(3, "Game");
		GameObject go = new GameObject("Music");
		AudioSource music = go.AddComponent<AudioSource>();
		go.AddComponent<soundController>();
		Host.Frame();
		return music.isPlaying;
	}

	[Fact]
	public void FirstRunLinksPlayOpensThePickerAndEscapeGoesBackThenQuits() {
		Host.Reset();
		Menu();
		Assert.Equal(1, PlayerPrefs.GetInt("LevelsUnlocked"));
		Play.Click(S(1));
		Play.Click(S(2));
		Assert.Contains("sharer", Host.urls[0]);
		Assert.Contains("developer?id=", Host.urls[1]);
		Picker();
		Assert.True(Host.drawn.Exists(d => d.texture == menu.buttonsTexture));
		Assert.Equal(3, source.played.Count);
		// With only level 1 unlocked, the picker does not draw slot style 8.
		Assert.False(Drew(8));
		Play.Click(S(17));
		Assert.Null(Host.levelAsked);
		Assert.True(Drew(7));
		// The first Escape in the picker returns to the main screen; quitting needs the key
		// released and pressed again.
		Host.KeyDown(KeyCode.Escape);
		Host.Frame();
		Assert.False(Host.quit);
		Assert.True(Drew(0));
		Host.KeyUp(KeyCode.Escape);
		Host.KeyDown(KeyCode.Escape);
		Host.Frame();
		Assert.True(Host.quit);
	}

	[Fact]
	public void AnOpenSlotSavesItsLevelAndLoads() {
		Host.Reset();
		Pick(2, 8);
		Assert.Equal(3, PlayerPrefs.GetInt("LoadedLevel"));
		Assert.Equal(3, Host.levelAsked);
		Host.Frame();
		Assert.True(Play.Shows("Loading"));
		// With 5 unlocked, slot 7 saves LoadedLevel 2 yet still requests build index 3, while slot
		// 11 requests index 2.
		Pick(5, 7);
		Assert.Equal(2, PlayerPrefs.GetInt("LoadedLevel"));
		Assert.Equal(3, Host.levelAsked);
		Pick(5, 11);
		Assert.Equal(2, Host.levelAsked);
	}

	[Fact]
	public void SoundOffIsKeptByARestartedMenuAndStopsTheMusic() {
		Host.Reset();
		Menu();
		Play.Click(S(4));
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(Music());
		Host.LoadScene(1, "MainMenu");
		Menu();
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Drew(5) && !Drew(4));
		Play.Click(S(5));
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(Music());
	}
}
