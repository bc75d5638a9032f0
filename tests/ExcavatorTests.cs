/*
 * Tests the excavator scripts: ExcavatorOperationScript turning body, arm and bucket while touches
 * are held on screen areas, ExcavatorScriptControl switching between driving and digging, and
 * DipperTruckSnowCatch turning caught snow into truck load. Excavator fills the operation script's
 * transforms on the given object and keeps them in static fields for the asserts, with the pivot
 * one unit along x.
 */
using UnityEngine;
using Xunit;

public class ExcavatorTests {
	/// <summary>
	/// Shared by every test; each test refills them through Excavator before reading them.
	/// </summary>
	static Transform body, point, arm, bucket;

	/// <summary>The excavator as the inspector sets it up; the caller activates it.</summary>
	static ExcavatorOperationScript Excavator(GameObject go) {
		go.AddComponent<Rigidbody>();
		ExcavatorOperationScript ops = go.AddComponent<ExcavatorOperationScript>();
		body = ops.ExcavatorBodyParent = new GameObject("Body").transform;
		point = ops.RotationPoint = new GameObject("Pivot").transform;
		// Turning the body about this pivot moves it: at 90 degrees its origin goes from (0, 0, 0)
		// to (1, 0, 1), at 75 degrees to (1 - cos 75, 0, sin 75), about (0.741, 0, 0.966).
		point.position = new Vector3(1f, 0f, 0f);
		arm = ops.ExcavatorArmParent = new GameObject("Arm").transform;
		bucket = ops.BucketTransform = new GameObject("Bucket").transform;
		ops.BucketRotationPoint = new GameObject("Hinge").transform;
		return ops;
	}

	// Rects at 1280x720, touch y = 720 - GUI y: left (128, 166), right (332.8, 166), up (230.4, 260),
	// down (230.4, 62), scoop up (928, 80), scoop down (1120, 80).
	[Fact]
	public void HeldArrowsTurnBodyArmAndBucketToTheirLimitsAndATouchElsewhereTurnsNothing() {
		Host.Reset();
		GameObject go = Play.Asleep("Excavator");
		ExcavatorOperationScript ops = Excavator(go);
		go.SetActive(true);
		Host.Touches(Play.Finger(640f, 360f, TouchPhase.Moved));
		Play.Frames(5, 0.1f);
		// A touch in the middle hits no control: the body is frozen for digging and nothing turns.
		Assert.Equal(RigidbodyConstraints.FreezeAll, go.rigidbody.constraints);
		Assert.True(body.rotation == Quaternion.identity && arm.rotation == Quaternion.identity && bucket.rotation == Quaternion.identity);
		Host.Touches(Play.Finger(332.8f, 166f, TouchPhase.Moved, 0), Play.Finger(230.4f, 260f, TouchPhase.Moved, 1), Play.Finger(1120f, 80f, TouchPhase.Moved, 2));
		Play.Frames(60, 0.1f);
		// Sixty frames of right, up and scoop down leave the body at 90, the arm near 45 and the
		// bucket near 299 degrees, held at their limits.
		Assert.Equal(90f, body.rotation.eulerAngles.y, 1);
		Assert.Equal(new Vector3(1f, 0f, 1f), body.position);
		Assert.InRange(arm.rotation.eulerAngles.z, 44.9f, 46.1f);
		Assert.InRange(bucket.localEulerAngles.x, 297.9f, 300.1f);
		Assert.True(ops.ScoopDown);
		Host.Touches(Play.Finger(128f, 166f, TouchPhase.Moved, 0), Play.Finger(230.4f, 62f, TouchPhase.Moved, 1), Play.Finger(928f, 80f, TouchPhase.Moved, 2));
		Play.Frames(10, 0.1f);
		// Ten frames of the opposite three bring each back part way: body 90 to 75, arm 45 to 35,
		// bucket 299 to 319.
		Assert.Equal(75f, body.rotation.eulerAngles.y, 1);
		Assert.Equal(0.966f, body.position.z, 2);
		Assert.InRange(arm.rotation.eulerAngles.z, 34.9f, 36.1f);
		Assert.InRange(bucket.localEulerAngles.x, 317.9f, 320.1f);
		Assert.False(ops.ScoopDown || ops.ScoopUp);
	}

	[Fact]
	public void BothControlSetsStartOffThenExcavatorModeAndDrivingModeTurnThemOn() {
		Host.Reset();
		GameObject go = Play.Asleep("Excavator");
		ExcavatorScriptControl control = go.AddComponent<ExcavatorScriptControl>();
		GameObject cab = new GameObject("Cab");
		cab.transform.parent = go.transform;
		CanControlScript driving = cab.AddComponent<CanControlScript>();
		ExcavatorOperationScript ops = Excavator(cab);
		go.AddComponent<Rigidbody>();
		go.SetActive(true);
		Host.Frame();
		// Both control scripts start disabled with nothing drawn; excavator mode enables only the
		// digging script, which draws six textures.
		Assert.False(driving.enabled || ops.enabled);
		Assert.Empty(Host.drawn);
		control.SwitchToExcavator();
		Host.Frame();
		Assert.True(ops.enabled && !driving.enabled);
		Assert.Equal(6, Host.drawn.FindAll(d => d.kind == "DrawTexture" && d.texture).Count);
		control.DrivingMode();
		Assert.True(driving.enabled && !ops.enabled);
		Assert.Equal(RigidbodyConstraints.None, go.rigidbody.constraints);
	}

	[Fact]
	public void SnowCaughtWithTheScoopDownFallsIntoTheTruckAndRaisesTheObjectiveButNotAfterItLeftNorForUntaggedObjects() {
		Host.Reset();
		// Static, so it is cleared here, or an earlier test's result would pass this one.
		LevelScript.reached = false;
		GameObject go = Play.Asleep("Excavator");
		ExcavatorOperationScript ops = Excavator(go);
		bucket.parent = go.transform;
		bucket.localEulerAngles = new Vector3(250f, 0f, 0f);
		GameObject snow = new GameObject("Snow");
		snow.tag = "Snow";
		snow.transform.parent = bucket;
		Collider snowCollider = snow.AddComponent<Collider>();
		go.SetActive(true);
		GameObject truck = Play.Asleep("Truck");
		DipperTruckSnowCatch dump = truck.AddComponent<DipperTruckSnowCatch>();
		GameObject load = dump.truckSnow = Play.Asleep("Load");
		GameObject slip = dump.snowSlip = Play.Asleep("Slip");
		truck.SetActive(true);
		Host.Frame();
		Host.TriggerEnter(truck, snowCollider);
		Host.Frame();
		// Snow entering while the scoop is not down gets no rigidbody and drops nothing.
		Assert.Null(snow.rigidbody);
		Host.TriggerExit(truck, snowCollider);
		Host.Touches(Play.Finger(1120f, 80f, TouchPhase.Moved));
		Play.Frames(3, 0.1f);
		Host.TriggerEnter(truck, bucket.gameObject.AddComponent<Collider>());
		Host.Frame();
		Assert.True(ops.ScoopDown);
		Assert.False(slip.activeSelf);
		Host.TriggerEnter(truck, snowCollider);
		Host.Frame(0.1f);
		Assert.True(snow.rigidbody.velocity.y < 0f && slip.activeSelf && !load.activeSelf);
		// Snow caught with the scoop down falls with a rigidbody and shows the slip; the load
		// stays off through seven 0.2 frames, shows on the eighth as snow and slip hide, and the
		// objective is reached eight frames later.
		Play.Frames(7, 0.2f);
		Assert.False(load.activeSelf);
		Play.Frames(1, 0.2f);
		Assert.True(load.activeSelf && !snow.activeSelf && !slip.activeSelf && !LevelScript.reached);
		Play.Frames(8, 0.2f);
		Assert.True(LevelScript.reached);
	}
}
