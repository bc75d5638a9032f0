using UnityEngine;

public class passed : MonoBehaviour {
	// Use this for initialization

	void Start () {
		// Cleared on every scene start so a past run's value doesn't carry over.
		PlayerPrefs.SetInt("passed",0);
	}

	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider box)
	{
		if(box.gameObject.tag == "Player" || box.gameObject.tag == "Player_Truck")
		{
			PlayerPrefs.SetInt("passed",1);
		}
	}
}
