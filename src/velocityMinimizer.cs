/*
 * Each frame, rescales the rigidbody's velocity to unit length, keeping its direction; off pauses
 * physics for 0.3 seconds through on.
 */
using UnityEngine;

public class velocityMinimizer : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
		rigidbody.velocity = rigidbody.velocity.normalized;
	}

    private void off()
    {
        rigidbody.isKinematic = true;
        Invoke("on", 0.3f);
    }

    private void on()
    {
        rigidbody.isKinematic = false;
    }
        
}
