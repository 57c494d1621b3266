/*
 * Flags the run finished on entering a trigger tagged "finish", then shows buttons to replay the
 * scene or load scene 0. A corner button reloads the scene at any time.
 */
using UnityEngine;

[System.Serializable]
public class finishlineGUI : MonoBehaviour {

	public GUISkin hideGUI;
	public Texture2D realoadLevelTex;
	public Texture2D tex_back;
	public Texture2D tex_SingleRun;
	public bool finished;

	public void OnTriggerEnter (Collider other) {
		if (other.tag == "finish") finished = true;
	}

	public void OnGUI ()
	{
		GUI.skin = hideGUI;
		if (finished == true) {
			// Offsets of 35 and 33 roughly centre the 64x67 block of buttons on the screen.
			GUI.BeginGroup(new Rect(Screen.width/2 - 35, Screen.height/2 - 33, 1000, 1000));
			GUI.DrawTexture(new Rect(1, 1, 64, 32), tex_SingleRun);
			GUI.DrawTexture(new Rect(17, 35, 32, 32), tex_back);
			if (GUI.Button(new Rect(1, 1, 64, 32), "")) {
				Application.LoadLevel(Application.loadedLevelName);
			}
			if (GUI.Button(new Rect(17, 35, 32, 32), "")) {
				Application.LoadLevel(0);
			}
			GUI.EndGroup();
		}
		GUI.DrawTexture(new Rect(1, 1, 32, 32), realoadLevelTex);
		// The hit area is 48x48 and the icon only 32x32, so taps just beside the icon still reload
		// the scene.
		if (GUI.Button(new Rect(1, 1, 48, 48), "")) {
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
	
}
