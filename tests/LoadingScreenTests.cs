/*
 * Tests the loading screen in two cases. Build indices 9 and 17 offer a gun and wait for a choice.
 * Other indices, and any index once a gun is saved, go straight to the timed load. Each pass calls
 * Loading to build and start the screen, then LoadsAfterThreeSeconds, which expects the next build
 * index to be requested.
 */
using UnityEngine;
using Xunit;

public class LoadingScreenTests {
	static GameObject[] guns;
	static GameObject text;

	/// <summary>The loading screen at this build index, its guns and loading text hidden.</summary>
	static void Loading(int scene) {
		Host.LoadScene(scene, "Loading");
		GameObject go = Play.Asleep("Loading");
		LoadingScreenScript script = go.AddComponent<LoadingScreenScript>();
		script.guns = guns = new[] { Play.Asleep("Gun0"), Play.Asleep("Gun1"), Play.Asleep("Gun2") };
		script.loadingText = text = Play.Asleep("LoadingText");
		go.SetActive(true);
		Host.Frame();
	}

	/// <summary>The next scene is asked for once the loading has run 3 s, not before.</summary>
	static void LoadsAfterThreeSeconds(int scene) {
		// Five frames of 0.5 s make 2.5 s, short of the 3 s wait, so no scene is requested yet;
		// the single 0.5 s frame after that reaches 3 s.
		Play.Frames(5, 0.5f);
		Assert.True(text.activeSelf);
		Assert.DoesNotContain(guns, g => g.activeSelf);
		Assert.Null(Host.levelAsked);
		Host.Frame(0.5f);
		Assert.Equal(scene + 1, Host.levelAsked);
	}

	[Fact]
	public void ChooseSavesTheOfferedGunAndContinueKeepsIt() {
		Host.Reset();
		Loading(9);
		Assert.True(guns[1].activeSelf);
		Assert.True(Play.Shows("The Recommended Gun For this Hunt is"));
		Play.Click("CHOOSE");
		Assert.Equal(1, PlayerPrefs.GetInt("Gun"));
		LoadsAfterThreeSeconds(9);
		Loading(17);
		Assert.True(guns[2].activeSelf);
		Play.Click("CONTINUE WITH CURRENT GUN");
		// Index 17 shows the third gun, but CONTINUE keeps the 1 saved at index 9.
		Assert.Equal(1, PlayerPrefs.GetInt("Gun"));
		LoadsAfterThreeSeconds(17);
	}

	[Fact]
	public void OtherScenesAndAChosenGunLoadAtOnceShowingTheObjective() {
		Host.Reset();
		PlayerPrefs.SetString("MissionObjective", "Hunt 3 deer");
		PlayerPrefs.SetInt("Gun", 2);
		foreach (int scene in new[] { 5, 12, 17, 1 }) {
			Loading(scene);
			// Scene 1 draws an empty string where the other scenes draw the saved objective.
			Assert.True(Play.Shows(scene == 1 ? "" : "Hunt 3 deer"));
			Assert.False(Play.Shows("CHOOSE"));
			LoadsAfterThreeSeconds(scene);
		}
	}
}
