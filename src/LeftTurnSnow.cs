/*
 * Turns the snow particle emitter on only while the left arrow key is held, checked every frame.
 */
using UnityEngine;

[System.Serializable]
public class LeftTurnSnow : MonoBehaviour {

	public GameObject snow;
	
	public void Update () {
		if (Input.GetKey("left")) snow.particleEmitter.emit = true;
		else snow.particleEmitter.emit = false;
	}

}
