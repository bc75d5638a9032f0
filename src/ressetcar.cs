/*
 * Draws a reset button at the top right; holding a touch on it or pressing R resets the car's
 * local rotation and shrinks the button.
 */
using UnityEngine;

public class ressetcar : MonoBehaviour {
	// Use this for initialization
	public GameObject car;
	Rect reset,resetP,resetN;
	Texture resetT;
	
	void Start () {
		resetT = Resources.Load("PAUSE", typeof(Texture2D)) as Texture2D;
		resetP = new Rect (Screen.width*0.75f, Screen.height*0.05f,Screen.width*0.09f,Screen.width*0.09f);
		resetN = new Rect (Screen.width*0.7375f, Screen.height*0.0275f,Screen.width*0.12f,Screen.width*0.12f);
		reset =resetN;
	}
	
	// Update is called once per frame
	void Update () {
		foreach (Touch t in Input.touches)
		{
			// Touch y starts at the bottom but GUI Rect y at the top, so it is flipped; && binds
			// before ||, so R alone also resets.
			Vector2 fixedTouchPos = new Vector2(t.position.x, Screen.height - t.position.y);
			if(reset.Contains(fixedTouchPos) && t.phase == TouchPhase.Stationary || Input.GetKeyDown (KeyCode.R)){
				car.transform.localRotation = Quaternion.identity;
				reset=resetP;
			}else {
				reset=resetN;
			}
		}
		if (Input.GetKeyDown (KeyCode.R)) car.transform.localRotation = Quaternion.identity;
	}
	void OnGUI () {
		GUI.DrawTexture (reset, resetT);
	}
}
