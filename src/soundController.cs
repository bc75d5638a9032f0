using UnityEngine;

public class soundController : MonoBehaviour {

	void Awake () {
	
		// A missing "sound" key counts as on, so audio plays by default.
		if (PlayerPrefs.GetInt ("sound", 1) == 1) {
			audio.Play ();		
				}
		else {
				audio.Stop ();
			
				}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
