/*
 * Runs TapToContinue on the splash scene, creating a GoogleAnalyticsV3 object first so its logged
 * calls can be read. A key press requests build index 1 and plays the click once. A saved Sound of
 * FALSE sets AudioListener.volume to 0, and the TAP TO CONTINUE prompt's alpha must fall and later
 * rise.
 */
using UnityEngine;
using Xunit;

public class SplashTests {
	static AudioSource source;

	/// <summary>The splash scene: an analytics object and TapToContinue with its click.</summary>
	static TapToContinue Splash() {
		GameObject analytics = new GameObject("GAv3");
		analytics.AddComponent<GoogleAnalyticsV3>();
		GameObject go = Play.Asleep("Splash");
		source = go.AddComponent<AudioSource>();
		TapToContinue tap = go.AddComponent<TapToContinue>();
		tap.click = (AudioClip)Resources.Load("Sounds/Click", typeof(AudioClip));
		go.SetActive(true);
		return tap;
	}

	[Fact]
	public void AKeyLoadsTheMenuWithTheClickAndTheScreenIsLogged() {
		Host.Reset();
		TapToContinue tap = Splash();
		Play.Frames(3);
		// The screen is logged before the session starts.
		Assert.Equal(new[] { "LogScreen TapScreen", "StartSession" }, GoogleAnalyticsV3.instance.logged);
		Assert.True(Play.Shows("TAP TO CONTINUE"));
		Assert.Null(Host.levelAsked);
		Host.KeyDown(KeyCode.Space);
		Host.Frame();
		Assert.Equal(1, Host.levelAsked);
		Assert.Equal(tap.click, Assert.Single(source.played));
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void SavedSoundOffMutesAndThePromptFadesDownAndUp() {
		Host.Reset();
		PlayerPrefs.SetString("Sound", "FALSE");
		Splash();
		Host.Frame();
		Assert.Equal(0f, AudioListener.volume);
		float last = Host.drawn.Find(d => d.text == "TAP TO CONTINUE").color.a;
		bool fell = false, rose = false;
		// 400 frames give the prompt time to fade down and back up; a rise counts only after a
		// fall has been seen.
		for (int i = 0; i < 400; i++) {
			Host.Frame();
			float alpha = Host.drawn.Find(d => d.text == "TAP TO CONTINUE").color.a;
			fell |= alpha < last;
			rose |= fell && alpha > last;
			last = alpha;
		}
		Assert.True(fell && rose);
	}
}
