/*
 * Drives CarControlScript for the truck levels. It uses touches on the engine switch, power and
 * accelerator points, checks the marks shown on a canvas and level completion by scene name, and
 * tests the ressetcar button. Truck resets the host, loads build index 10 under the given scene
 * name, creates the Canvas the marks appear on, wires the truck's parts and runs one frame. Some
 * asserts read the static CarControlScript.started as well as the instance. Part creates a named
 * object carrying one component of the given type.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TruckLevelTests {
	/// <summary>
	/// Touch-space points of the engine switch, the power button and the accelerator.
	/// </summary>
	static readonly Vector2 carOn = new Vector2(360, 660), power = new Vector2(560, 660), acc = new Vector2(1205, 115);
	static GameObject canvas;

	static T Part<T>() where T : Component {
		return new GameObject(typeof(T).Name, typeof(T)).GetComponent<T>();
	}

	/// <summary>The truck as the level scene holds it, with its canvas; started by one frame.</summary>
	static CarControlScript Truck(string scene) {
		Host.Reset();
		Host.LoadScene(10, scene);
		canvas = new GameObject("Canvas");
		GameObject go = Play.Asleep("Truck");
		go.AddComponent<Rigidbody>();
		CarControlScript car = go.AddComponent<CarControlScript>();
		car.halo1 = new GameObject("Halo1", typeof(Halo));
		car.halo2 = new GameObject("Halo2", typeof(Halo));
		car.smoke = Part<ParticleEmitter>();
		car.rearSmoke = Part<ParticleEmitter>();
		car.FL = Part<WheelCollider>();
		car.FR = Part<WheelCollider>();
		car.RL = Part<WheelCollider>();
		car.RR = Part<WheelCollider>();
		car.FL_Transform = new GameObject("FLMesh").transform;
		car.FR_Transform = new GameObject("FRMesh").transform;
		car.RearWheel_Transforms = new[] { new GameObject("RLMesh").transform, new GameObject("RRMesh").transform };
		car.skin = Play.Skin(0);
		car.marksDisplay = new GameObject("Marks", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
		car.AccelerationTorque = 1000;
		car.BrakeTorque = 500;
		car.TopSpeed = 60;
		car.GoalTimer = 120;
		go.SetActive(true);
		Host.Frame();
		return car;
	}

	static void Touch(Vector2 at, TouchPhase phase) {
		Host.Touches(Play.Finger(at.x, at.y, phase));
		Host.Frame();
	}

	[Fact]
	public void TheEngineSwitchFreesTheBodyAndStartsTheTimer() {
		CarControlScript car = Truck("Level_1");
		Rigidbody body = car.GetComponent<Rigidbody>();
		// Before the engine is on, the accelerator adds no torque, the body stays frozen and
		// GoalTimer stays at 120.
		Touch(acc, TouchPhase.Stationary);
		Assert.Equal(0f, car.FL.motorTorque);
		Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
		Assert.Equal(120f, car.GoalTimer);
		// The engine switch sets carON and started and frees the body; the goal timer then counts
		// down.
		Touch(carOn, TouchPhase.Ended);
		Assert.True(car.carON && CarControlScript.started);
		Assert.Equal(RigidbodyConstraints.None, body.constraints);
		Play.Frames(10);
		Assert.True(car.GoalTimer < 120f);
		Touch(acc, TouchPhase.Stationary);
		Assert.True(car.FL.motorTorque > 0);
	}

	[Fact]
	public void PowerModeGivesTenTimesTheTorqueOnlyUpToSpeed20() {
		CarControlScript car = Truck("Level_1");
		Touch(carOn, TouchPhase.Ended);
		// Standing still: (60 - 0) / 10 + 1 = 7, times AccelerationTorque and the fixed step.
		Touch(acc, TouchPhase.Stationary);
		Assert.Equal(7 * 1000 * 0.02f, car.FL.motorTorque, 2);
		Touch(power, TouchPhase.Ended);
		Touch(acc, TouchPhase.Stationary);
		Assert.Equal(70 * 1000 * 0.02f, car.RR.motorTorque, 2);
		// 200 rpm on a 0.5 wheel is speed 36: (60 - 36) / 10 + 1 = 3.4, no longer multiplied.
		car.FL.rpm = 200;
		Touch(acc, TouchPhase.Stationary);
		Assert.Equal(3.4f * 1000 * 0.02f, car.RL.motorTorque, 2);
	}

	[Fact]
	public void MarksShowOnTheCanvasForTwoSecondsAndFiftyOnLevel10CompletesTheGame() {
		CarControlScript car = Truck("Level_10");
		car.addMarks(30);
		// Each addMarks places a clone of marksDisplay under Canvas; for 30 it reads +30 in green.
		Text shown = canvas.transform.FindChild("Marks(Clone)").GetComponent<Text>();
		Assert.Equal("+30", shown.text);
		Assert.Equal(Color.green, shown.color);
		// The clone is still there after 1.9 s and gone after 2.1 s, leaving the canvas empty.
		Host.Frame(1.9f);
		Assert.True(shown);
		Host.Frame(0.2f);
		Assert.False(shown);
		Assert.Equal(0, canvas.transform.childCount);
		// On Level_10, 30 marks do not complete the game and 50 in all set GameComplete to TRUE;
		// on Level_9, 90 marks do not.
		car.level_complete();
		Assert.Equal("", PlayerPrefs.GetString("GameComplete"));
		car.addMarks(20);
		car.level_complete();
		Assert.Equal("TRUE", PlayerPrefs.GetString("GameComplete"));
		car = Truck("Level_9");
		car.addMarks(90);
		car.level_complete();
		Assert.Equal("", PlayerPrefs.GetString("GameComplete"));
	}

	[Fact]
	public void AHeldTouchOnTheResetButtonRightsTheCar() {
		Host.Reset();
		GameObject truck = new GameObject("Truck");
		GameObject go = Play.Asleep("Reset");
		go.AddComponent<ressetcar>().car = truck;
		go.SetActive(true);
		Quaternion tipped = Quaternion.Euler(0, 30, 90);
		truck.transform.localRotation = tipped;
		// The button is 944..1097 across and 20..173 down from the top, 547..700 up in touch space.
		Touch(new Vector2(1020, 300), TouchPhase.Stationary);
		Touch(new Vector2(1020, 620), TouchPhase.Began);
		Assert.Equal(tipped, truck.transform.localRotation);
		Host.Frame();
		Assert.Equal(Quaternion.identity, truck.transform.localRotation);
		// R alone, with no finger on the screen, rights a car whose up is about (0.8, -0.6, 0).
		truck.transform.localRotation = Quaternion.Euler(0, 0, 233.13f);
		// Host.Touches with no arguments clears the fingers, so only the R key acts.
		Host.Touches();
		Host.KeyDown(KeyCode.R);
		Host.Frame();
		Assert.Equal(Quaternion.identity, truck.transform.localRotation);
	}
}
