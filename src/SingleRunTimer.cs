/*
 * Adds scaled frame time every frame until the object enters a trigger tagged FinishLine, then
 * stops and shows the total as the final time.
 */
using UnityEngine;

[System.Serializable]
public class SingleRunTimer : MonoBehaviour {
	public	float	time;
	public	bool	finished;
	
	public virtual void Update() {
		if (!finished) {
			time += Time.deltaTime;
		}
	}
	public virtual void OnTriggerEnter(Collider hit) {
		if (hit.tag == "FinishLine") {
			finished = true;
		}
	}
	public virtual void OnGUI() {
		if (finished) {
			// The running time is drawn 80 pixels down, and the final time higher up, at 20.
			GUI.Label(new Rect(Screen.width/2-100,20,200,25),"Your Time: "+time);
		}else GUI.Label(new Rect(Screen.width/2-100,80,200,25),""+time);
	}
	public virtual void Main() {}
}
