/*
 * Tests the mission flow. It covers LevelScript's fade and scene change, the stage kept in the
 * static LevelControl.currentState, the HeliTruckExcavTimer and LevelTimer countdowns with Pause,
 * placement by LevelsScript, and the ramp holds of SwitchControls. The scripts keep static state
 * (currentState, reached, the stage timer, Pause.p, Pause.Gameover, reachedFirstLP), so each test
 * resets the host and the stage tests set currentState themselves. MissionScene wires
 * LevelControl's three state objects and starts the scene. Reach marks the goal reached and runs
 * frames until a scene is requested.
 */
using UnityEngine;
using Xunit;

public class MissionTests {
	/// <summary>
	/// The Heli, Truck and Excavator objects, in that order, so a test can read which stage is
	/// shown by index.
	/// </summary>
	static GameObject[] states;

	/// <summary>A mission scene: LevelScript with its LevelControl, Pause and HeliTruckExcavTimer.</summary>
	static void MissionScene() {
		GameObject go = Play.Asleep("Level");
		LevelControl control = go.AddComponent<LevelControl>();
		states = new[] { new GameObject("Heli"), new GameObject("Truck"), new GameObject("Excavator") };
		control.states = states;
		go.AddComponent<Pause>();
		go.AddComponent<HeliTruckExcavTimer>();
		go.AddComponent<LevelScript>().blackT = new Texture2D(1, 1);
		go.SetActive(true);
		Host.Frame();
	}

	static void Reach() {
		LevelScript.reached = true;
		// At most 40 frames of 0.1 s, 4 s in all; the loop stops at the first frame that requests
		// a scene.
		for (int i = 0; i < 40 && Host.levelAsked == null; i++) {
			Host.Frame(0.1f);
		}
	}

	[Fact]
	public void AStageOfLevelSixFadesThenReloadsAtTheNextStageKeepingTheTime() {
		Host.Reset();
		Host.LoadScene(5, "Mission");
		LevelControl.currentState = 0;
		PlayerPrefs.SetInt("LoadedLevel", 6);
		MissionScene();
		// Level 6 at stage 0 shows only the first state object.
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(states, s => s.activeSelf));
		Assert.Equal("179", Host.drawn.Find(d => d.kind == "Label").text);
		LevelScript.reached = true;
		// Three 0.1 s frames after reaching leave the black texture partly faded in, with no scene
		// requested yet.
		Play.Frames(3, 0.1f);
		float alpha = Host.drawn.Find(d => d.kind == "DrawTexture").color.a;
		Assert.True(alpha > 0f && alpha < 1f);
		Assert.Null(Host.levelAsked);
		Reach();
		// The stage change reloads the same build index 5 and moves currentState to 2; the
		// reloaded scene then shows the second object.
		Assert.Equal(5, Host.levelAsked);
		Assert.Equal(2, LevelControl.currentState);
		float left = HeliTruckExcavTimer.timer;
		Host.LoadScene(5, "Mission");
		MissionScene();
		Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(states, s => s.activeSelf));
		// The stage timer carries across the reload, losing at most one 0.1 s step.
		Assert.InRange(HeliTruckExcavTimer.timer, left - 0.1f, left);
	}

	[Fact]
	public void LevelOneClearsUnlocksTheNextAndWontPauseWhileCompleting() {
		Host.Reset();
		LevelControl.currentState = 0;
		PlayerPrefs.SetInt("LoadedLevel", 1);
		PlayerPrefs.SetInt("LevelsUnlocked", 1);
		MissionScene();
		LevelScript.reached = true;
		Host.Frame();
		// Escape pressed while the level completes does not pause the game.
		Host.KeyDown(KeyCode.Escape);
		Host.Frame();
		Assert.False(Pause.p);
		Reach();
		// Completing level 1 requests build index 1, raises LevelsUnlocked from 1 to 2 and sets
		// currentState back to 0.
		Assert.Equal(1, Host.levelAsked);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
		Assert.Equal(0, LevelControl.currentState);
	}

	[Fact]
	public void TheStageTimerRunningOutEndsTheGameAndTheMenuResetsTheStage() {
		Host.Reset();
		LevelControl.currentState = 0;
		PlayerPrefs.SetInt("LoadedLevel", 7);
		MissionScene();
		// Level 7 at stage 0 opens on the second object.
		Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(states, s => s.activeSelf));
		// A timer set to 0.05 s runs out within three frames.
		HeliTruckExcavTimer.timer = 0.05f;
		Play.Frames(3);
		Assert.True(Pause.Gameover);
		// Game over stops time and draws GAME OVER with no RESUME; MENU then requests index 1,
		// resets the stage and restores the time scale to 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Play.Shows("GAME OVER"));
		Assert.False(Play.Shows("RESUME"));
		Play.Click("MENU");
		Assert.Equal(1, Host.levelAsked);
		Assert.Equal(0, LevelControl.currentState);
		Assert.Equal(1f, Time.timeScale);
	}

	/// <summary>
	/// Wires a Pause and a LevelTimer set to the given seconds and activates the object; the caller
	/// runs the frames.
	/// </summary>
	static LevelTimer TimerScene(float seconds) {
		GameObject go = Play.Asleep("Timer");
		go.AddComponent<Pause>();
		LevelTimer timer = go.AddComponent<LevelTimer>();
		timer.timer = seconds;
		go.SetActive(true);
		return timer;
	}

	[Fact]
	public void TheLevelTimerCountsDownToGameOverAndRestartAsksForTheSameScene() {
		Host.Reset();
		Host.LoadScene(4, "Fire");
		TimerScene(1f);
		// After ten 0.02 s frames of a 1 s timer a label reads 0; pausing hides it behind the
		// PAUSED screen, and RESUME clears Pause.p.
		Play.Frames(10);
		Assert.True(Play.Shows("0"));
		Host.KeyDown(KeyCode.Escape);
		Host.Frame();
		Assert.True(Play.Shows("PAUSED"));
		Assert.False(Play.Shows("0"));
		Play.Click("RESUME");
		Assert.False(Pause.p);
		// Fifty more 0.02 s frames bring the total past 1 s.
		Play.Frames(50);
		Assert.True(Pause.Gameover);
		Assert.True(Play.Shows("GAME OVER"));
		Play.Click("RESTART");
		// RESTART requests the current build index, 4.
		Assert.Equal(4, Host.levelAsked);
	}

	[Fact]
	public void TheLevelTimerStopsForGoodAtTheFirstLandingPoint() {
		Host.Reset();
		LevelTimer timer = TimerScene(30f);
		GameObject landing = new GameObject("LandingPoint");
		landing.AddComponent<LandingPoint>();
		GameObject player = new GameObject("Heli");
		player.tag = "Player";
		Host.Frame();
		// A trigger from an object not tagged Player leaves reachedFirstLP false. The Player's
		// trigger stops the timer, which then holds its value through 100 frames and draws no
		// label.
		Host.TriggerEnter(landing, new GameObject("Tree").AddComponent<Collider>());
		Assert.False(LandingPoint.reachedFirstLP);
		Host.TriggerEnter(landing, player.AddComponent<Collider>());
		float left = timer.timer;
		Play.Frames(100);
		Assert.Equal(left, timer.timer);
		Assert.DoesNotContain(Host.drawn, d => d.kind == "Label");
	}

	[Fact]
	public void TheSavedLevelPlacesTheFireAndLandingPointAndSetsTheTime() {
		// Runs once with LoadedLevel 2 and once with nothing saved, resetting the host each time
		// so the second run reads the default.
		foreach (int level in new[] { 2, 0 }) {
			Host.Reset();
			if (level > 0) {
				PlayerPrefs.SetInt("LoadedLevel", level);
			}
			GameObject go = Play.Asleep("Level");
			go.AddComponent<Pause>();
			go.AddComponent<LevelTimer>();
			LevelsScript place = go.AddComponent<LevelsScript>();
			place.fireTransforms = new Transform[3];
			place.landingPointTransforms = new Transform[3];
			for (int i = 0; i < 3; i++) {
				place.fireTransforms[i] = new GameObject("Fire" + i).transform;
				place.fireTransforms[i].position = new Vector3(i, 0f, 0f);
				place.landingPointTransforms[i] = new GameObject("Landing" + i).transform;
				place.landingPointTransforms[i].position = new Vector3(0f, 0f, i);
			}
			place.levelTimes = new[] { 90f, 120f, 150f };
			place.fire = new GameObject("Fire").transform;
			place.landingPoint = new GameObject("LandingPoint").transform;
			go.SetActive(true);
			Host.Frame();
			// Level n uses entry n - 1 of each array, and no saved level uses entry 0; level 2
			// puts the fire at (1, 0, 0) and the landing point at (0, 0, 1).
			int entry = level > 0 ? level - 1 : 0;
			Assert.Equal(new Vector3(entry, 0f, 0f), place.fire.position);
			Assert.Equal(new Vector3(0f, 0f, entry), place.landingPoint.position);
			// Level 2 gets levelTimes[1], 120, but no saved level gets 60 rather than
			// levelTimes[0]; each range leaves one second for the countdown.
			Assert.InRange(go.GetComponent<LevelTimer>().timer, level > 0 ? 119f : 59f, level > 0 ? 120f : 60f);
		}
	}

	[Fact]
	public void ThePlayerIsHeldOnTheRampUntilItsAnimationEndsAndRivalsSwapForTrucks() {
		Host.Reset();
		SwitchControls race = Play.Asleep("Start").AddComponent<SwitchControls>();
		// Every public GameObject field of SwitchControls gets a new object named after the field,
		// as the inspector would wire them.
		foreach (System.Reflection.FieldInfo f in typeof(SwitchControls).GetFields()) {
			if (f.FieldType == typeof(GameObject)) {
				f.SetValue(race, new GameObject(f.Name));
			}
		}
		// These objects start hidden. The four ramps get an Animation marked as playing plus
		// animationCheck, so a test can end a ramp by clearing isPlaying.
		foreach (GameObject ramp in new[] { race.ramp, race.ramp1, race.ramp2, race.ramp3, race.AI1Truck, race.carcamera2 }) {
			ramp.SetActive(false);
			if (ramp.name.StartsWith("ramp")) {
				ramp.AddComponent<Animation>().isPlaying = true;
				ramp.AddComponent<animationCheck>();
			}
		}
		// The car's own scripts are not under test: it waits inactive, its controls hold the wheels.
		race.car.SetActive(false);
		race.car.AddComponent<Rigidbody>();
		race.ctrl = race.car.AddComponent<CanControlScript>();
		race.ctrl.FL = race.ctrl.FR = race.ctrl.RL = race.ctrl.RR = race.car.AddComponent<WheelCollider>();
		race.gameObject.SetActive(true);
		Host.Frame();
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		Host.TriggerEnter(race.gameObject, player.AddComponent<Collider>());
		// While the ramp plays, the player's car is held. Its controls are off, its brake torque
		// is 1000, its body is frozen in position and rotation, and the second camera is shown.
		Play.Frames(5);
		Assert.False(race.ctrl.enabled);
		Assert.Equal(1000f, race.ctrl.FL.brakeTorque);
		Assert.Equal(RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation, race.car.rigidbody.constraints);
		Assert.True(race.carcamera2.activeSelf && !race.carcamera1.activeSelf);
		// Stopping the ramp's animation releases the car and switches back to the first camera
		// within two frames.
		race.ramp.GetComponent<Animation>().isPlaying = false;
		Play.Frames(2);
		Assert.True(race.ctrl.enabled);
		Assert.Equal(RigidbodyConstraints.None, race.car.rigidbody.constraints);
		Assert.True(race.carcamera1.activeSelf && !race.carcamera2.activeSelf);

		GameObject rival = new GameObject("Rival");
		rival.tag = "AI1";
		// A trigger from an AI1-tagged object shows ramp1 and hides AI1 and AI1Truck until ramp1's
		// animation stops; then AI1Truck appears in place of AI1Dummy.
		Host.TriggerEnter(race.gameObject, rival.AddComponent<Collider>());
		Play.Frames(2);
		Assert.True(race.ramp1.activeSelf && !race.AI1.activeSelf && !race.AI1Truck.activeSelf);
		race.ramp1.GetComponent<Animation>().isPlaying = false;
		Play.Frames(2);
		Assert.True(race.AI1Truck.activeSelf && !race.AI1Dummy.activeSelf);
		// The L key swaps the player's car for the truck and keeps truckdum hidden.
		Host.KeyDown(KeyCode.L);
		Host.Frame();
		Assert.True(race.truck.activeSelf && !race.car.activeSelf && !race.truckdum.activeSelf);
	}
}
