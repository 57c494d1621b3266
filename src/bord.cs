/*
 * At start, moves the object 8 units in front of the main camera, to the bottom-left screen corner
 * for type 1 or the bottom-right corner for type 2.
 */
using UnityEngine;

[System.Serializable]
public class bord : MonoBehaviour {
	public int type;
	
	private Camera cam;
	
	public void Start () {
		cam = GameObject.FindGameObjectWithTag("MainCamera").camera;
		if (type == 1) transform.position = cam.ScreenToWorldPoint(new Vector3(0, 0, 8));
		else if (type == 2) transform.position = cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 8));
	}
	
}
