/*
 * Stretches a GUITexture over the screen and draws a button that loads the "mainMenu" scene.
 */
using UnityEngine;

[System.Serializable]
public class GUITex : MonoBehaviour {

	public GUITexture mainGUI;
	public Texture2D back;
	public GUIStyle testStyle;

	public void Start ()
	{
		// The inset is centred on the texture's position, so an 800x600 screen gives (-400, -300,
		// 800, 600).
		mainGUI.pixelInset = new Rect(-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
	}
	
	public void OnGUI ()
	{
		if (GUI.Button(new Rect(20, Screen.height - 100, 200, 100), back, testStyle)) {
			Application.LoadLevel("mainMenu");
		}
	}
	
}
