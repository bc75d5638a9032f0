/*
 * Drives CanControlScript with touches at fixed screen points. The checks read the wheel
 * colliders, wheel models, camera child, time scale and drawn GUI. Car resets the host and builds
 * the car as the scene holds it, and its 19-style skin lets the pause-menu buttons be found by
 * index. Touch converts a GUI point to touch space on a screen 720 high and runs one frame.
 */
using UnityEngine;
using Xunit;

public class TouchCarTests {
	static CanControlScript car;
	static WheelCollider[] wheels;
	static Transform[] models;
	static GUISkin skin;

	/// <summary>The car as the scene holds it: body, audio and camera children, wheel colliders and models.</summary>
	static void Car() {
		Host.Reset();
		GameObject go = Play.Asleep("Car");
		go.AddComponent<Rigidbody>();
		new GameObject("CarAudio", typeof(AudioSource)).transform.parent = go.transform;
		new GameObject("Camera").transform.parent = go.transform;
		car = go.AddComponent<CanControlScript>();
		wheels = new WheelCollider[4];
		models = new Transform[4];
		for (int i = 0; i < 4; i++) {
			wheels[i] = new GameObject("Wheel" + i).AddComponent<WheelCollider>();
			models[i] = new GameObject("Model" + i).transform;
		}
		car.FL = wheels[0]; car.FR = wheels[1]; car.RL = wheels[2]; car.RR = wheels[3];
		car.FL_Transform = models[0]; car.FR_Transform = models[1]; car.RL_Transform = models[2]; car.RR_Transform = models[3];
		car.smoke = go.AddComponent<ParticleEmitter>();
		car.rearSmoke = new GameObject("RearSmoke").AddComponent<ParticleEmitter>();
		car.menu_skin = skin = Play.Skin(19);
		car.speedMax = 100;
		car.reverseSpeedMax = -30;
		car.BG = car.dailog_box = car.steeringWheelTexture = new Texture2D(8, 8);
		car.car = go;
		go.SetActive(true);
	}

	/// <summary>A touch at a GUI point (y down), given in screen coordinates (y up).</summary>
	static void Touch(float x, float guiY, TouchPhase phase) {
		// For example, a GUI y of 500 becomes a touch y of 220.
		Host.Touches(Play.Finger(x, 720 - guiY, phase));
		Host.Frame();
	}

	static void AllTorques(float expected) {
		foreach (WheelCollider w in wheels) {
			Assert.Equal(expected, w.motorTorque);
		}
	}

	[Fact]
	public void AcceleratorBuildsTorqueToFiftyLettingGoBrakesAndReverseGoesToMinusFifty() {
		Car();
		// The first accelerator frame gives a torque between 0.1 and 1; after 200 frames every
		// wheel sits at 50.
		Touch(1180, 500, TouchPhase.Began);
		Assert.InRange(wheels[0].motorTorque, 0.1f, 1f);
		Play.Frames(200);
		AllTorques(50);
		// Lifting the finger zeroes the torque and applies the brakes. A touch on the reverse
		// button clears the brake and builds torque toward -50.
		Touch(1180, 500, TouchPhase.Ended);
		AllTorques(0);
		Assert.True(wheels[3].brakeTorque > 0);
		Touch(1030, 580, TouchPhase.Began);
		Assert.Equal(0f, wheels[3].brakeTorque);
		Assert.InRange(wheels[0].motorTorque, -1f, -0.1f);
		Play.Frames(200);
		AllTorques(-50);
		// An Ended touch at the screen centre also drops the torque to 0.
		Touch(640, 360, TouchPhase.Ended);
		AllTorques(0);
	}

	[Fact]
	public void EachRearModelTurnsByItsOwnWheelAndTheLabelShowsSpeedOrReverse() {
		Car();
		car.RL.rpm = 60;
		car.FL.rpm = 100;
		Host.Frame();
		// RL at 60 rpm turns its model 60 / 60 * 360 * 0.02 = 7.2 degrees in a frame, while RR at
		// 0 rpm leaves its model unturned, so each model follows its own collider.
		Assert.Equal(7.2f, models[2].localEulerAngles.x, 2);
		Assert.Equal(Quaternion.identity, models[3].localRotation);
		// The label follows FL's rpm; a negative rpm shows " Reverse", leading space included.
		Assert.True(Play.Shows("36 K/hr"));
		car.FL.rpm = -100;
		Host.Frame();
		Assert.True(Play.Shows(" Reverse"));
	}

	[Fact]
	public void TopButtonsRightTheCarMoveTheCameraAndPauseIntoTheMenu() {
		Car();
		Transform camera = car.transform.FindChild("Camera");
		car.transform.localRotation = Quaternion.Euler(0, 0, 90);
		// Ended touches act as buttons. (1000, 80) rights the car, (120, 95) toggles the camera
		// between (0, 7, -7) and zero, and (1187, 97) pauses with a time scale of 0.
		Touch(1000, 80, TouchPhase.Ended);
		Assert.Equal(Quaternion.identity, car.transform.localRotation);
		Touch(120, 95, TouchPhase.Ended);
		Assert.Equal(new Vector3(0, 7, -7), camera.localPosition);
		Touch(120, 95, TouchPhase.Ended);
		Assert.Equal(Vector3.zero, camera.localPosition);
		Touch(1187, 97, TouchPhase.Ended);
		Assert.Equal(0f, Time.timeScale);
		// Style 15 resumes play and leaves no buttons drawn; after Escape, style 17 requests build
		// index 1.
		Play.Click(skin.customStyles[15]);
		Host.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain(Host.drawn, d => d.kind == "Button");
		Play.Key(KeyCode.Escape);
		Assert.Null(Host.levelAsked);
		Play.Click(skin.customStyles[17]);
		Assert.Equal(1, Host.levelAsked);
	}
}
