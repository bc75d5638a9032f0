/*
 * The S key detaches this object from its parent, and R reloads the current scene.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
		if(Input.GetKeyDown("s"))
		{
			transform.parent = null;
		}
		if(Input.GetKeyDown("r"))
		{
			Application.LoadLevel(Application.loadedLevel);
		}

	}
}
