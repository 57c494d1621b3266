/*
 * Reads the best and latest scores and times from PlayerPrefs at start, then shows a "Single Run"
 * heading with the best and latest times.
 */
using UnityEngine;

[System.Serializable]
public class localscore : MonoBehaviour {

	public float shownewScore;
	public float showbestScore;
	public float shownewTime;
	public float showbestTime;
	public GUIStyle scorestyle;
	public GUIStyle bonusstyle;

	public void Start () {
		showbestScore = PlayerPrefs.GetFloat("bestScore");
		shownewScore = PlayerPrefs.GetFloat("newScore");
		// RoundToInt drops the fraction, so 12.6 becomes 13.
		showbestScore = Mathf.RoundToInt(showbestScore);
		shownewScore = Mathf.RoundToInt(shownewScore);
		
		showbestTime    = PlayerPrefs.GetFloat("bestTime");
		shownewTime = PlayerPrefs.GetFloat("newTime");
		PlayerPrefs.Save();
	}

	public void OnGUI ()
	{
		GUI.Label (new Rect( (Screen.width/2) - 150, 200, 400, 50), "Single Run", bonusstyle);
		// GetFloat returns 0 for a missing key, so a best time of 0 shows as DNF.
		if (showbestTime == 0) GUI.Label (new Rect( (Screen.width/2) - 150, 280, 400, 35), "Best Time: DNF", scorestyle);
		else GUI.Label (new Rect( (Screen.width/2) - 150, 280, 400, 35), "Best Time: " + showbestTime, scorestyle);
		GUI.Label (new Rect( (Screen.width/2) - 150, 350, 400, 35), "Latest Time: " + shownewTime, scorestyle);
	}

}
