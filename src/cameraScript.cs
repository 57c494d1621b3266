/*
 * Chases a target each frame from a point above and behind it, easing position and optionally
 * rotation toward it. holdRotation almost freezes the rotation easing and releaseRotation restores
 * it.
 */
using UnityEngine;

[System.Serializable]
public class cameraScript : MonoBehaviour {

	public Transform target;
	public float distance = 3.0f; 
	public float height = 3.0f; 
	public float damping = 5.0f; 
	public bool smoothRotation = true;
	public float rotationDamping = 10.0f; 

	public void Update () 
	{ 
		// This is a target-local offset, so the defaults put the camera 3 units up and 3 units
		// behind the target.
		var wantedPosition = target.TransformPoint(0, height, -distance); 

		// Each frame closes deltaTime*damping of the gap, which at 60 fps with damping 5 is about
		// 8%.
		transform.position = Vector3.Lerp (transform.position, wantedPosition, Time.deltaTime * damping);  

		if (smoothRotation) { 
			var wantedRotation = Quaternion.LookRotation(target.position - transform.position, target.up); 
			transform.rotation = Quaternion.Slerp (transform.rotation, wantedRotation, Time.deltaTime * rotationDamping); 
		} 
		else transform.LookAt (target, target.up); 

	} 
	
	public void holdRotation () {
		rotationDamping = 0.001f;
	}
	
	public void releaseRotation () {
		rotationDamping = 10;
	}

}
