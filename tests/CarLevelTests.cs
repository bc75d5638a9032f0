/*
 * Drives the player car script bachate through a stubbed level, with keys, touches, clicks and
 * frames sent through Host and Play, and checks wheel torques, played clips, drawn GUI, time
 * scale, asked levels and PlayerPrefs. Car resets Host for every test, loads the given build index
 * and scene, builds the car with its wheels, tyres, halos, smoke and audio children, fills the
 * script's fields and runs one frame, leaving the engine off.
 */
using UnityEngine;
using Xunit;

public class CarLevelTests {
	static GameObject Child(GameObject parent, string name) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>A level scene with the player car as the inspector sets it up.</summary>
	static bachate Car(float timer, int index = 4, string scene = "Level_1") {
		Host.Reset();
		Host.LoadScene(index, scene);
		GameObject go = Play.Asleep("Car");
		go.AddComponent<Rigidbody>();
		go.AddComponent<AudioSource>();
		Child(go, "CarAudio").AddComponent<AudioSource>();
		bachate car = go.AddComponent<bachate>();
		WheelCollider[] w = new WheelCollider[4];
		Transform[] t = new Transform[4];
		for (int i = 0; i < 4; i++) {
			w[i] = Child(go, "Wheel" + i).AddComponent<WheelCollider>();
			t[i] = Child(go, "Tyre" + i).transform;
		}
		car.FL = w[0]; car.FR = w[1]; car.RL = w[2]; car.RR = w[3];
		car.FL_Transform = t[0]; car.FR_Transform = t[1]; car.RL_Transform = t[2]; car.RR_Transform = t[3];
		car.halo1 = Child(go, "halo1");
		car.halo1.AddComponent<Halo>();
		car.halo2 = Child(go, "halo2");
		car.halo2.AddComponent<Halo>();
		car.smoke = Child(go, "smoke").AddComponent<ParticleEmitter>();
		car.rearSmoke = Child(go, "rearSmoke").AddComponent<ParticleEmitter>();
		car.skin = Play.Skin(10);
		car.steeringWheelTexture = new Texture2D(64, 64);
		car.GoalTimer = timer;
		// Activated last: SetActive hands the object to Host.Wake, and the script must find every
		// field already set when woken.
		go.SetActive(true);
		Host.Frame();
		return car;
	}

	[Fact]
	public void ReturnStartsTheEngineAndTimerThenWDrivesAndSpaceBrakes() {
		bachate car = Car(10f);
		Play.Frames(10);
		// Engine off: the timer holds at 10 and W gives no torque.
		Assert.Equal(10f, car.GoalTimer);
		Host.KeyDown(KeyCode.W);
		Host.Frame();
		Assert.Equal(0f, car.FL.motorTorque);
		Host.KeyUp(KeyCode.W);
		Play.Key(KeyCode.Return);
		Assert.True(car.carON && bachate.started);
		Assert.Contains(Resources.Load("Sounds/EngineStart11", typeof(AudioClip)), car.transform.FindChild("CarAudio").audio.played);
		Host.Frame();
		Assert.True(car.rearSmoke.emit);
		Play.Frames(99);
		Assert.Contains(Resources.Load("Sounds/Engine", typeof(AudioClip)), car.audio.played);
		Assert.Equal(7.98f, car.GoalTimer, 2);
		// After the start frame and 99 more, the timer has run from 10 down to 7.98, and the
		// timerStyle label shows it beginning 00:07:9.
		Assert.StartsWith("00:07:9", Host.drawn.Find(d => d.style == car.timerStyle).text);
		Host.KeyDown(KeyCode.W);
		Host.Frame();
		Assert.Equal(new[] { 8f, 8f, 8f, 8f, 0f }, new[] { car.FL.motorTorque, car.FR.motorTorque, car.RL.motorTorque, car.RR.motorTorque, car.RR.brakeTorque });
		Host.KeyUp(KeyCode.W);
		Host.KeyDown(KeyCode.Space);
		Host.Frame();
		// Space drops the motor to 0 and brakes at 100, front and rear, lighting halo1 and playing
		// the air brake clip.
		Assert.Equal(new[] { 0f, 100f, 100f }, new[] { car.FL.motorTorque, car.FL.brakeTorque, car.RR.brakeTorque });
		Assert.True(((Behaviour)car.halo1.GetComponent("Halo")).enabled);
		Assert.Contains(Resources.Load("Sounds/air_brake", typeof(AudioClip)), car.audio.played);
		Host.KeyUp(KeyCode.Space);
		Host.Frame();
		Assert.Equal(0f, car.FL.brakeTorque);
		Assert.False(((Behaviour)car.halo2.GetComponent("Halo")).enabled);
		Host.Touches(Play.Finger(360, 660, TouchPhase.Ended));
		Host.MouseUp(new Vector3(360, 660, 0));
		Host.Frame();
		Assert.False(car.carON);
	}

	[Fact]
	public void RKeyAndGearButtonMoveTheLeverOverFramesAndSwapTheDriveDirection() {
		bachate car = Car(100f);
		Play.Key(KeyCode.Return);
		Play.Key(KeyCode.R);
		Host.KeyDown(KeyCode.W);
		Host.Frame();
		// R only starts the lever, so the first W frame still drives at 8; 30 frames on, the drive
		// is reversed and the handle is drawn at y = 0.45 * 720 = 324.
		Assert.Equal(8f, car.FL.motorTorque);
		Play.Frames(30);
		Assert.Equal(-8f, car.RL.motorTorque);
		Assert.Equal(0.45f * 720, Host.drawn.Find(d => d.texture == Resources.Load("GearHandleTex", typeof(Texture2D))).rect.y, 2);
		Host.MouseDown(new Vector3(1200, 300, 0));
		Host.Frame();
		// The gear button at (1200, 300) does the same: still -8 one frame after the press, 8
		// after 70 more.
		Assert.Equal(-8f, car.FR.motorTorque);
		Play.Frames(70);
		Assert.Equal(8f, car.FR.motorTorque);
	}

	[Fact]
	public void EscapePausesUntilResumeAndTheTimeOutMenuRestartsTheScene() {
		bachate car = Car(1f, 6, "Level_2");
		Play.Key(KeyCode.Return);
		Play.Key(KeyCode.Escape);
		// Escape stops scaled time and deactivates Acc, which GameObject.Find then misses because
		// it finds only active objects; the timer stays put for 100 frames.
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(GameObject.Find("Acc"));
		float left = car.GoalTimer;
		Play.Frames(100);
		Assert.Equal(left, car.GoalTimer);
		Play.Click(car.skin.customStyles[6]);
		Host.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(GameObject.Find("Acc"));
		Assert.DoesNotContain(Host.drawn, d => d.style == car.skin.customStyles[6]);
		Assert.Null(Host.levelAsked);
		// Sixty frames run out the one-second timer, setting GameOver and stopping time; style 5
		// asks for the same index 6 and restores time.
		Play.Frames(60);
		Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
		Assert.Equal(0f, Time.timeScale);
		Play.Click(car.skin.customStyles[5]);
		Assert.Equal(6, Host.levelAsked);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void LevelCompleteSavesLevelClearedAndOffersTheNextLevelButNotAfterTheLast() {
		bachate car = Car(100f, 10, "Level_4");
		car.level_complete();
		Host.Frame();
		Assert.Equal(4, PlayerPrefs.GetInt("level_cleared"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelClear"));
		Play.Click(car.skin.customStyles[8]);
		Assert.Equal(11, Host.levelAsked);
		// Level_10 at index 22 is the last: it stores 10, draws no next-level button, and style 9
		// opens one URL instead.
		car = Car(100f, 22, "Level_10");
		car.level_complete();
		Host.Frame();
		Assert.Equal(10, PlayerPrefs.GetInt("level_cleared"));
		Assert.DoesNotContain(Host.drawn, d => d.style == car.skin.customStyles[8]);
		Play.Click(car.skin.customStyles[9]);
		Assert.Single(Host.urls);
	}
}
