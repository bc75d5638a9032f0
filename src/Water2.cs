/*
 * Copies the parent's ParticleEmitter emit flag onto this object's emitter each frame, writing
 * only when the two differ.
 */
using UnityEngine;

public class Water2 : MonoBehaviour {
	
	ParticleEmitter myParent;
	
	void Start () 
	{	
	}
	
	
	void Awake()
	{
		myParent = transform.parent.GetComponent<ParticleEmitter>();
	}
	
	void Update () 
	{
		if(myParent.emit) {
			if(!particleEmitter.emit) particleEmitter.emit = true;
		} else {
			if(particleEmitter.emit) particleEmitter.emit = false;
		}
	}
}
