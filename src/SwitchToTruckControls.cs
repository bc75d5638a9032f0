using UnityEngine;

public class SwitchToTruckControls : MonoBehaviour {

	public GameObject truck;
	public GameObject truckdum;
	public GameObject car;


	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnTriggerEnter (Collider box)
	{
		// Only the player triggers the swap. The car and dummy are hidden and the truck is shown,
		// matching the L key in SwitchControls.
		if(box.gameObject.tag == "Player")
		{
			car.gameObject.SetActive(false);
			truckdum.gameObject.SetActive(false);
			truck.gameObject.SetActive(true);
			
			
		}
	}
}
