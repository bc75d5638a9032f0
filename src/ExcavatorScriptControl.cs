/*
 * Switches a vehicle between driving and excavator operation by enabling one of two control
 * scripts found on it or its children. Start disables both and fully freezes the rigidbody.
 * SwitchToExcavator refreezes it, and DrivingMode removes all constraints so it can move.
 */
using UnityEngine;

public class ExcavatorScriptControl : MonoBehaviour {

	CanControlScript DrivingControls;
	ExcavatorOperationScript ExcavatorControls;

	// Use this for initialization
	void Start () {
	// Both scripts must be present, as the lines below use them without a null check.
	DrivingControls = gameObject.GetComponentInChildren<CanControlScript>();
	ExcavatorControls = gameObject.GetComponentInChildren<ExcavatorOperationScript>();
	ExcavatorControls.enabled = false;
	DrivingControls.enabled = false;
	
	gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void SwitchToExcavator(){
		DrivingControls.enabled = false;
		ExcavatorControls.enabled = true;
		gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;
	}
	
	public void DrivingMode(){
		gameObject.rigidbody.constraints = RigidbodyConstraints.None;
		ExcavatorControls.enabled = false;
		DrivingControls.enabled = true;
	}
	
}
