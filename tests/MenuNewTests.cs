/*
 * Tests menu_new by clicking the custom styles of a 27-style skin, looked up by index. The checks
 * read the saved difficulty and Sound, the requested scene, the BG_music object, the clicks played
 * and the links opened. Menu builds and starts the menu, and Drew checks whether any drawn control
 * used a given style.
 */
using UnityEngine;
using Xunit;

public class MenuNewTests {
	static AudioSource source;
	static GameObject music;
	static GUIStyle[] st;

	/// <summary>The menu scene: menu_new with its skin, textures, click and music object.</summary>
	static void Menu() {
		GameObject go = Play.Asleep("Menu");
		source = go.AddComponent<AudioSource>();
		menu_new menu = go.AddComponent<menu_new>();
		menu.menu_skin = Play.Skin(27);
		st = menu.menu_skin.customStyles;
		menu.BG = menu.dailog_box = (Texture)Resources.Load("bgGP", typeof(Texture));
		menu.click = (AudioClip)Resources.Load("Sounds/Click", typeof(AudioClip));
		menu.BG_music = music = new GameObject("BG_music");
		go.SetActive(true);
		Host.Frame();
	}

	static bool Drew(int style) {
		return Host.drawn.Exists(d => d.style == st[style]);
	}

	[Fact]
	public void FirstRunLocksLevelTwoAndLevelOneSavesTheDifficultyAndLoadsItsScene() {
		Host.Reset();
		Menu();
		Play.Click(st[0]);
		Play.Click(st[21]);
		// On first run style 4 is drawn but style 24 is not, and opening the picker plays exactly
		// one click.
		Assert.True(Drew(4) && !Drew(24));
		Assert.Single(source.played);
		Play.Click(st[4]);
		Play.Click(st[25]);
		Assert.Equal(2, PlayerPrefs.GetInt("difficulty"));
		Assert.Equal(2, Host.levelAsked);
		Assert.Equal(3, source.played.Count);
		Host.LoadScene(1, "Menu");
		// Saving lock as 0 before the restarted menu starts lets style 5 open, which saves
		// difficulty 3 and requests scene 3.
		PlayerPrefs.SetInt("lock", 0);
		Menu();
		Play.Click(st[0]);
		Play.Click(st[5]);
		Play.Click(st[26]);
		Assert.Equal(3, PlayerPrefs.GetInt("difficulty"));
		Assert.Equal(3, Host.levelAsked);
	}

	[Fact]
	public void SettingsFlipTheMusicAndEscapeOpensTheExitDialog() {
		Host.Reset();
		PlayerPrefs.SetString("Sound", "FALSE");
		Menu();
		Assert.False(music.activeSelf);
		Play.Click(st[1]);
		Play.Click(st[9]);
		Assert.True(music.activeSelf);
		Assert.Equal("TRUE", PlayerPrefs.GetString("Sound"));
		Host.Frame();
		Play.Click(st[10]);
		Assert.False(music.activeSelf);
		Assert.Equal("FALSE", PlayerPrefs.GetString("Sound"));
		Play.Click(st[6]);
		// Escape opens the exit dialog, which draws style 7 in place of style 0; style 8 closes it
		// again.
		Play.Key(KeyCode.Escape);
		Assert.True(Drew(7) && !Drew(0));
		Play.Click(st[8]);
		Host.Frame();
		Assert.True(Drew(0) && !Drew(7));
		// Escape reopens the dialog; style 18 opens one link without quitting, and style 7 quits.
		Host.KeyDown(KeyCode.Escape);
		Host.Frame();
		Host.KeyUp(KeyCode.Escape);
		Play.Click(st[18]);
		Assert.Single(Host.urls);
		Assert.False(Host.quit);
		Play.Click(st[7]);
		Assert.True(Host.quit);
	}
}
