/*
 * Draws a top-right sound toggle that mutes or unmutes an AudioSource and keeps the choice in the
 * "audioOption" PlayerPrefs key. Start restores a stored choice, and each tap flips cTex, swaps
 * the icon and saves the new state. With no stored key, nothing changes until the first tap.
 */
using UnityEngine;

[System.Serializable]
public class audioOn_Off : MonoBehaviour {

	public Texture2D soundOn;
	public Texture2D soundOff;
	public AudioSource _audioListener;
	public GUISkin hideGUI;
	public GUIStyle testStyle;
	
	public Texture2D _cTex;
	
	/// <summary>
	/// 0 means sound on and 1 means muted, and the value decides what the next tap does.
	/// </summary>
	private int cTex = 0;

	public void Start () {
		if (PlayerPrefs.HasKey("audioOption") == true) {
			// A stored "1" stays muted, and cTex follows so the first tap unmutes.
			if (PlayerPrefs.GetString("audioOption") == "1") {
				cTex = 1;
				_cTex = soundOff;
				setAudio(true);
			} else {
				_cTex = soundOn;
				setAudio(false);
			}
		}
	}

	public void OnGUI ()
	{
		GUI.depth = 1;
		GUI.skin = hideGUI;
		GUI.DrawTexture(new Rect(Screen.width - 70, 2, 68, 68), _cTex);
		// The button shares the icon's rect and has a blank label, so it acts as a hit area over
		// the drawn icon.
		if (GUI.Button(new Rect(Screen.width - 70, 2, 68, 68), " ", testStyle)) {
			if (cTex == 0) {
				cTex = 1;
				_cTex = soundOff;
				setAudio(true);
			} else {
				cTex = 0;
				_cTex = soundOn;
				setAudio(false);
			}
		}
	}
	
	public void setAudio (bool mute)
	{
		_audioListener.mute = mute;
		if (mute == true) {
			PlayerPrefs.SetString("audioOption", "1");
		} else {
			PlayerPrefs.SetString("audioOption", "0");
		}
	}
	
}
