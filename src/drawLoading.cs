/*
 * Shows a full-screen loading image while it loads the scene named in the PlayerPrefs key
 * "LevelToLoad".
 */
using UnityEngine;

[System.Serializable]
public class drawLoading : MonoBehaviour {

	public Texture2D texLoad;
	private bool loadRequested = false;
	
	public void LateUpdate () {
		// The flag makes the load request happen once, not every frame.
		if (loadRequested == false) {
			loadRequested = true;
			Application.LoadLevel(PlayerPrefs.GetString("LevelToLoad"));
		}
	}

	public void OnGUI ()
	{
		GUI.depth = 0;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texLoad);
	}
	
}
