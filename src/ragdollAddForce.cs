/*
 * Gives this object's rigidbody one strong backward impulse along negative z when it starts.
 */
using UnityEngine;

[System.Serializable]
public class ragdollAddForce : MonoBehaviour {
	public void Start () {
		this.rigidbody.AddForce(new Vector3(0,0, -1005),ForceMode.Impulse);
	}
}
