/*
 * Clears the Passed pref on start and sets it when a Player-tagged object collides.
 */
using UnityEngine;

public class passingpoints : MonoBehaviour {

	void Start () {
		PlayerPrefs.SetInt ("Passed", 0);
	}
	
	void Update () {
	
	}

	void OnCollisionEnter(Collision col)
	{
			if(col.gameObject.tag=="Player")
			{
			PlayerPrefs.SetInt("Passed", 1);
			}
	}
}
