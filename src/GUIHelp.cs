/*
 * Draws one image button near the lower left of the screen that loads the mainMenu scene when
 * pressed.
 */
using UnityEngine;

[System.Serializable]
public class GUIHelp : MonoBehaviour {
	public GUITexture mainGUI;
	
	public Texture2D back;
	public GUIStyle testStyle;

	public virtual void OnGUI() {
		if (GUI.Button(new Rect(10,Screen.height-400,500,100),back,testStyle)) {
			Application.LoadLevel("mainMenu");
		}
		
		
	}
	public virtual void Main() {}
}
