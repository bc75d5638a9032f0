/*
 * Acts as a trigger zone that catches snow from the excavator bucket. When a Snow-tagged collider
 * is inside and the excavator reports ScoopDown, it shows the falling snow once. It later swaps
 * that snow for the truck's own snow and then marks the level objective reached.
 */
using UnityEngine;

public class DipperTruckSnowCatch : MonoBehaviour {
	
	public GameObject truckSnow;
	
	bool throwSnow;
	bool bucketInRange;
	
	GameObject snowObject;
	public ExcavatorOperationScript scoopScript;
	public GameObject snowSlip;
	private GameObject snowFallPrefab;
	// Use this for initialization
	void Start () {
		throwSnow = false;
		bucketInRange = false;
	}
	
	// Update is called once per frame
	void Update () {
		// bucketInRange is checked first and is only set by OnTriggerEnter, which also fills
		// snowObject and scoopScript. throwSnow is never reset, so the drop runs once per
		// instance.
		if(bucketInRange && scoopScript.ScoopDown && throwSnow == false){
			throwSnow = true;
			snowObject.SetActive(true);
			snowSlip.SetActive(true);
			
		if(snowObject.rigidbody == null){
			snowObject.AddComponent<Rigidbody>();
			}
			
			snowObject.rigidbody.AddForce(Vector3.down*Time.timeScale*1.0f);
			// Invoke calls by method name: the snow swap runs after 1.5 seconds and the objective
			// after 3 seconds.
			Invoke("truckSnowActive",1.5f);
			Invoke("NextObjective",3.0f);
			
		}
	}
	
	/// <summary>
	/// Only a Snow object leaving clears the flag, as only one entering sets it.
	/// </summary>
	void OnTriggerExit(Collider other) {
		if(other.gameObject.tag == "Snow"){
			bucketInRange = false;
		}
    }
	
	void OnTriggerEnter (Collider other) {
        
     if(other.gameObject.tag == "Snow"){
			bucketInRange = true;
			snowObject = other.gameObject;
			// The scoop script is taken from the root of whatever snow entered, replacing any
			// script assigned in the inspector.
			scoopScript = other.gameObject.transform.root.gameObject.GetComponent<ExcavatorOperationScript>();
		}
    }
	
	void NextObjective(){
		LevelScript.reached = true;
	}
	
	void truckSnowActive(){
		snowObject.SetActive(false);
		truckSnow.SetActive(true);
		snowSlip.SetActive(false);
	}
}
