/*
 * Tests small scene scripts one at a time, each on objects built in the test. They cover the
 * car-to-truck swap, trailer wheels that copy reference brakes and spin their models, and
 * checkpoint flags saved in PlayerPrefs. They also cover water emission following its parent,
 * velocityMinimizer's speed cap and freeze, and Test's keys. Box makes a collider on a new object
 * whose name and tag are the given tag, so contacts can come from a Player or from anything else.
 */
using UnityEngine;
using Xunit;

public class SmallScriptTests {
	static Collider Box(string tag) {
		GameObject go = new GameObject(tag);
		go.tag = tag;
		return go.AddComponent<Collider>();
	}

	[Fact]
	public void OnlyThePlayersTriggerSwapsTheCarForTheTruck() {
		Host.Reset();
		GameObject go = new GameObject("Switch");
		SwitchToTruckControls s = go.AddComponent<SwitchToTruckControls>();
		s.car = new GameObject("Car");
		s.truckdum = new GameObject("Dummy");
		s.truck = new GameObject("Truck");
		s.truck.SetActive(false);
		Host.Frame();
		// An Enemy trigger changes nothing; only the Player's trigger turns the car and dummy off
		// and the truck on.
		Host.TriggerEnter(go, Box("Enemy"));
		Assert.True(s.car.activeSelf && s.truckdum.activeSelf && !s.truck.activeSelf);
		Host.TriggerEnter(go, Box("Player"));
		Assert.True(!s.car.activeSelf && !s.truckdum.activeSelf && s.truck.activeSelf);
	}

	[Fact]
	public void TrailerWheelsTakeEachSidesBrakeAndTurnOppositeWays() {
		Host.Reset();
		TrailerScript t = new GameObject("Trailer").AddComponent<TrailerScript>();
		WheelCollider[] w = new WheelCollider[6];
		for (int i = 0; i < 6; i++) {
			w[i] = new GameObject("W" + i).AddComponent<WheelCollider>();
			w[i].rpm = 120f;
		}
		t.reference_RL = w[0];
		t.reference_RR = w[1];
		t.RL1 = w[2]; t.RL2 = w[3]; t.RR1 = w[4]; t.RR2 = w[5];
		t.RL1_Transform = w[2].transform; t.RL2_Transform = w[3].transform;
		t.RR1_Transform = w[4].transform; t.RR2_Transform = w[5].transform;
		w[0].brakeTorque = 5f;
		w[1].brakeTorque = 7f;
		Host.Frame(0.02f);
		// The left wheels copy reference_RL's brake of 5, and the right wheels copy reference_RR's
		// brake of 7.
		Assert.Equal(new[] { 5f, 5f, 7f, 7f }, new[] { w[2].brakeTorque, w[3].brakeTorque, w[4].brakeTorque, w[5].brakeTorque });
		// One 0.02 s frame at 120 rpm turns a model 120 / 60 * 360 * 0.02 = 14.4 degrees; the
		// right wheels turn the other way, 360 - 14.4 = 345.6.
		Assert.Equal(14.4f, w[2].transform.localEulerAngles.y, 2);
		Assert.Equal(14.4f, w[3].transform.localEulerAngles.y, 2);
		Assert.Equal(345.6f, w[4].transform.localEulerAngles.y, 2);
		Assert.Equal(345.6f, w[5].transform.localEulerAngles.y, 2);
	}

	[Fact]
	public void OnlyThePlayerMarksTheCheckpointsPassed() {
		Host.Reset();
		PlayerPrefs.SetInt("passed", 1);
		PlayerPrefs.SetInt("Passed", 1);
		GameObject go = new GameObject("Point");
		go.AddComponent<passed>();
		go.AddComponent<passingpoints>();
		Host.Frame();
		Host.TriggerEnter(go, Box("Enemy"));
		Host.CollisionEnter(go, Box("Enemy").gameObject);
		// After the Enemy contacts both flags read 0. A Player collision then sets only Passed,
		// and a Player trigger sets only passed.
		Assert.Equal(0, PlayerPrefs.GetInt("passed"));
		Assert.Equal(0, PlayerPrefs.GetInt("Passed"));
		Host.CollisionEnter(go, Box("Player").gameObject);
		Assert.Equal(0, PlayerPrefs.GetInt("passed"));
		Assert.Equal(1, PlayerPrefs.GetInt("Passed"));
		Host.TriggerEnter(go, Box("Player"));
		Assert.Equal(1, PlayerPrefs.GetInt("passed"));
	}

	[Fact]
	public void WaterEmitsWhenItsParentDoes() {
		Host.Reset();
		ParticleEmitter parent = new GameObject("Water").AddComponent<ParticleEmitter>();
		GameObject go = Play.Asleep("Water2");
		go.transform.parent = parent.transform;
		ParticleEmitter mine = go.AddComponent<ParticleEmitter>();
		go.AddComponent<Water2>();
		go.SetActive(true);
		parent.emit = false;
		Host.Frame();
		Assert.False(mine.emit);
		parent.emit = true;
		Host.Frame();
		Assert.True(mine.emit);
	}

	[Fact]
	public void UpdateBringsTheSpeedToOneAndOffFreezesTheBodyForAThirdOfASecond() {
		Host.Reset();
		GameObject go = new GameObject("Car");
		Rigidbody body = go.AddComponent<Rigidbody>();
		velocityMinimizer v = go.AddComponent<velocityMinimizer>();
		body.velocity = new Vector3(0, 0, 6);
		Host.Frame();
		// A velocity of 6 along z comes down to speed 1 in the same direction.
		Assert.Equal(Vector3.forward, body.velocity);
		v.Invoke("off", 0f);
		Host.Frame();
		// The frame that runs off makes the body kinematic. Fourteen more 0.02 s frames keep it
		// frozen and two more free it, about a third of a second after off.
		Assert.True(body.isKinematic);
		Play.Frames(14);
		Assert.True(body.isKinematic);
		Play.Frames(2);
		Assert.False(body.isKinematic);
	}

	[Fact]
	public void SDetachesAndRReloadsTheScene() {
		Host.Reset();
		Host.LoadScene(3, "Track");
		GameObject go = new GameObject("Test");
		go.transform.parent = new GameObject("Parent").transform;
		go.AddComponent<Test>();
		Host.KeyDown(KeyCode.S);
		Host.Frame();
		// S clears the parent without a reload; R then requests the current build index, 3.
		Assert.Null(go.transform.parent);
		Assert.Null(Host.levelAsked);
		Host.KeyUp(KeyCode.S);
		Host.KeyDown(KeyCode.R);
		Host.Frame();
		Assert.Equal(3, Host.levelAsked);
	}
}
