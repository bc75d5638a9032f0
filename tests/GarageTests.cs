/*
 * Tests the garage's SwitchCars picker and TrackSelection: stepping through cars and tracks with
 * keys, GUITexture buttons, touches and skin style clicks, buying locked ones with AvailCash in
 * PlayerPrefs, and starting a race. The helpers build and activate each script's object; the
 * static source and skin let tests count played clips and click custom styles by index.
 */
using UnityEngine;
using Xunit;

public class GarageTests {
	static AudioSource source;
	static GUISkin skin;

	/// <summary>
	/// Buttons are 100 pixels square along the bottom: Next spans x 0 to 100, Previous 200 to 300.
	/// </summary>
	static GUITexture Btn(float x) {
		GUITexture t = new GameObject("Btn").AddComponent<GUITexture>();
		t.pixelInset = new Rect(x, 0, 100, 100);
		return t;
	}

	static SwitchCars Garage() {
		GameObject go = Play.Asleep("Garage");
		source = go.AddComponent<AudioSource>();
		SwitchCars s = go.AddComponent<SwitchCars>();
		s.Pouche = new GameObject("911");
		s.Coupe = new GameObject("Coupe");
		s.Audi = new GameObject("Audi");
		s.OldCar = new GameObject("Dodge");
		s.NextBtn = Btn(0);
		s.PreviousBtn = Btn(200);
		s.TapSound = new AudioClip();
		s.green = new Texture2D(1, 1);
		s.skin = skin = Play.Skin(11);
		go.SetActive(true);
		return s;
	}

	static void Key(KeyCode k) {
		Host.KeyDown(k);
		Host.Frame();
		Host.KeyUp(k);
	}

	static int Bars(Texture t) {
		return Host.drawn.FindAll(d => d.texture == t).Count;
	}

	[Fact]
	public void KeysButtonsAndTouchesWrapOverTheFourCars() {
		Host.Reset();
		SwitchCars s = Garage();
		Host.Frame();
		Assert.True(Play.Shows("RWD         COUPE") && s.Coupe.activeSelf);
		// Counts green bars drawn for the Coupe; the 911 draws one more.
		int coupe = Bars(s.green);
		Key(KeyCode.RightArrow);
		Assert.True(Play.Shows("PORSCHE        911") && Play.Shows("$2500"));
		Assert.True(s.Pouche.activeSelf && !s.Coupe.activeSelf);
		Assert.Equal(coupe + 1, Bars(s.green));
		Key(KeyCode.LeftArrow);
		Assert.True(Play.Shows("DODGE     CHALLENGER") && s.OldCar.activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("Vehicle"));
		Host.MouseDown(new Vector3(250, 50, 0));
		Play.Frames(2);
		Assert.True(Play.Shows("PORSCHE        911"));
		Host.MouseUp(new Vector3(250, 50, 0));
		Host.Touches(Play.Finger(50, 50, TouchPhase.Began));
		Play.Frames(2);
		Assert.True(Play.Shows("DODGE     CHALLENGER"));
		Host.MouseDown(new Vector3(50, 50, 0));
		Play.Frames(2);
		Assert.Equal(2, PlayerPrefs.GetInt("Vehicle"));
		// A touch and a mouse press on the same button in one frame step once, from 2 to 3; the
		// six clips in all are two keys, three earlier presses or touches and this frame's one.
		Host.Touches(Play.Finger(250, 50, TouchPhase.Began));
		Host.MouseDown(new Vector3(250, 50, 0));
		Host.Frame();
		Assert.Equal(3, PlayerPrefs.GetInt("Vehicle"));
		Assert.Equal(6, source.played.Count);
	}

	[Fact]
	public void ALockedCarIsBoughtOnlyWithEnoughCash() {
		Host.Reset();
		PlayerPrefs.SetInt("AvailCash", 2499);
		Garage();
		Host.Frame();
		Key(KeyCode.RightArrow);
		// With 2499 the 911's 2500 price can't be paid: both amounts stay drawn and nothing is
		// bought; with 3500 the purchase leaves 1000.
		Play.Click(skin.customStyles[3]);
		Host.Frame();
		Assert.True(Play.Shows("$2500") && Play.Shows("$2499"));
		Assert.Equal(0, PlayerPrefs.GetInt("BoughtPorsche"));
		PlayerPrefs.SetInt("AvailCash", 3500);
		Host.Frame();
		Play.Click(skin.customStyles[4]);
		Host.Frame();
		Assert.Equal(1000, PlayerPrefs.GetInt("AvailCash"));
		Assert.Equal(1, PlayerPrefs.GetInt("BoughtPorsche"));
		Assert.False(Play.Shows("$2500"));
		Key(KeyCode.LeftArrow);
		// The car one step left costs exactly the remaining 1000, leaving 0.
		Play.Click(skin.customStyles[4]);
		Host.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("AvailCash"));
		Assert.Equal(1, PlayerPrefs.GetInt("BoughtCoupe"));
		Play.Click(skin.customStyles[2]);
		Assert.Equal(2, Host.levelAsked);
	}

	static void Tracks() {
		GameObject go = Play.Asleep("Tracks");
		go.AddComponent<AudioSource>();
		TrackSelection t = go.AddComponent<TrackSelection>();
		t.track = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		t.skin = skin = Play.Skin(11);
		go.SetActive(true);
		Host.Frame();
	}

	static void Step(int style) {
		Play.Click(skin.customStyles[style]);
		Host.Frame();
	}

	[Fact]
	public void TracksWrapAndALockedOneIsBoughtOnlyWithEnoughCash() {
		Host.Reset();
		PlayerPrefs.SetInt("AvailCash", 999);
		Tracks();
		// Style 6 steps to the locked streets track at 1000, which 999 cannot buy with style 8;
		// style 5 steps on to dawn apex and then to highway at 500, which style 9 buys.
		Step(6);
		Assert.True(Play.Shows("streets") && Play.Shows("$1000"));
		Step(8);
		Assert.Equal(0, PlayerPrefs.GetInt("Street"));
		Assert.Equal(999, PlayerPrefs.GetInt("AvailCash"));
		Step(5);
		Assert.True(Play.Shows("dawn            apex"));
		Step(5);
		Assert.True(Play.Shows("highway") && Play.Shows("$500"));
		Step(9);
		Assert.Equal(499, PlayerPrefs.GetInt("AvailCash"));
		Assert.Equal(1, PlayerPrefs.GetInt("Highway"));
		Assert.False(Play.Shows("$500"));
	}

	[Fact]
	public void StartSavesLapsAndTracksAndAsksForTheTracksScene() {
		Host.Reset();
		PlayerPrefs.SetInt("Highway", 1);
		PlayerPrefs.SetInt("Street", 1);
		Tracks();
		// With every track unlocked, starting from each of the three asks for scenes 4, 3 and 5,
		// saves Tracks as 1 to 3, and sets Laps to 1 only for the first.
		int[] scene = { 4, 3, 5 };
		for (int i = 0; i < 3; i++) {
			Play.Click(skin.customStyles[7]);
			Assert.Equal(scene[i], Host.levelAsked);
			Assert.Equal(i == 0 ? 1 : 0, PlayerPrefs.GetInt("Laps"));
			Assert.Equal(i + 1, PlayerPrefs.GetInt("Tracks"));
			Step(5);
		}
	}
}
