/*
 * Each frame, polls the startRace flag of animationCheck on four ramp objects: the first ramp
 * hands control back to the player car and switches cameras, and the other three swap each AI's
 * dummy for its truck. Trigger entries by colliders tagged Player, AI1, AI2 or AI3 come first;
 * they activate the matching ramp and either freeze the player car or hide that AI. Pressing L
 * swaps the car for the truck directly.
 */
using UnityEngine;

public class SwitchControls : MonoBehaviour {

	public CanControlScript ctrl;
	public GameObject truck;
	public GameObject truckdum;
	public GameObject car;
	public GameObject AI1Dummy;
	public GameObject AI2Dummy;
	public GameObject AI3Dummy;
	public GameObject AI1Truck;
	public GameObject AI2Truck;
	public GameObject AI3Truck;
	public GameObject AI1;
	public GameObject AI2;
	public GameObject AI3;
	public GameObject ramp;
	public GameObject ramp1;
	public GameObject ramp2;
	public GameObject ramp3;
	public GameObject carcamera1;
	public GameObject carcamera2;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// There is no latch, so while startRace stays true the controls, constraints and cameras
		// are set again on every frame.
		if(ramp.GetComponent<animationCheck>().startRace)
		{
			car.gameObject.GetComponent<CanControlScript>().enabled = true;
			car.gameObject.rigidbody.constraints = RigidbodyConstraints.None;
			carcamera1.gameObject.SetActive(true);
			carcamera2.gameObject.SetActive(false);
		}
		if(ramp1.GetComponent<animationCheck>().startRace)
		{
			AI1Dummy.gameObject.SetActive(false);
			AI1Truck.gameObject.SetActive(true);
		}
		if(ramp2.GetComponent<animationCheck>().startRace)
		{
			AI2Dummy.gameObject.SetActive(false);
			AI2Truck.gameObject.SetActive(true);
		}
		if(ramp3.GetComponent<animationCheck>().startRace)
		{
			AI3Dummy.gameObject.SetActive(false);
			AI3Truck.gameObject.SetActive(true);
		}

		// The L key does the car-to-truck swap without needing a trigger.
		if(Input.GetKeyDown(KeyCode.L))
		{
			car.gameObject.SetActive(false);
			truckdum.gameObject.SetActive(false);
			truck.gameObject.SetActive(true);


		}
		
	}


	void OnTriggerEnter (Collider box)
	{
		if(box.gameObject.tag == "Player")
		{
			// Activating the ramp starts the sequence that later sets startRace, which Update
			// watches to release the car.
			ramp.gameObject.SetActive (true);
			ctrl.FL.brakeTorque = 1000;
			ctrl.FR.brakeTorque = 1000;
			ctrl.RL.brakeTorque = 1000;
			ctrl.RR.brakeTorque = 1000;
			car.gameObject.GetComponent<CanControlScript>().enabled = false;
			// Combining both flag groups locks every position and rotation axis, and Update resets
			// this to None.
			car.gameObject.rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
			carcamera1.gameObject.SetActive(false);
			carcamera2.gameObject.SetActive(true);
			

		}
		// Each AI tag hides that AI and activates its own ramp.
		if(box.gameObject.tag == "AI1")
		{
			AI1.gameObject.SetActive(false);
			ramp1.gameObject.SetActive (true);
		}
		if(box.gameObject.tag == "AI2")
		{
			AI2.gameObject.SetActive(false);
			ramp2.gameObject.SetActive (true);
		}
		if(box.gameObject.tag == "AI3")
		{
			AI3.gameObject.SetActive(false);
			ramp3.gameObject.SetActive (true);
		}
	}
}
