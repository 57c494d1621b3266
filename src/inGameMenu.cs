/*
 * Runs the in-game pause menu. A pause button opens a panel that slides in from the left through
 * an iTween value tween calling updatePos; skier audio is muted and time is frozen once the slide
 * ends. The panel offers reload, resume, localscore and scene 0. Resume slides it back out, and
 * hidePanel restores the pause button afterwards. The glevel field is 0 while the button shows and
 * 1 while the panel shows. A Finish trigger also opens the panel and shows finishedText.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class inGameMenu : MonoBehaviour {
	public	Rect		iniRect;
	public	Texture2D		texPlay;
	public	Texture2D		texPause;
	public	Texture2D		texBack;
	public	Texture2D		texReload;
	public	Texture2D		texBeintoo;
	public	Texture2D		texBox;
	public	GUISkin		invGUI;
	public	AudioSource		skierAudio;
	public	GameObject		finishedText;
	public	GUIStyle		testStyle;
	
	private	int		glevel;
	public	bool		finished;
	public	Rect		xRect;
	public	Rect		xRectPlay;
	public	Rect		xRectBack;
	public	Rect		xRectBeintoo;
	public	float		posFactor;
	
	public virtual void Start() {
		Time.timeScale = 1;
		iniRect						= new Rect(1,1,Screen.width/3,Screen.height-2);
		// Buttons are squares whose side is a quarter of screen height minus 20. For example, a
		// height of 500 gives 120, and each following button sits 125 lower.
		xRect							= new Rect(10,5,(Screen.height-20)/4,(Screen.height-20)/4);
		xRectPlay						= xRect;
		xRectBack						= xRect;
		xRectPlay.y					= xRect.y+(Screen.height-20)/4+5;
		// Play and Beintoo sit at a sixth of the screen width minus 55, inside a panel a third of
		// the screen wide.
		xRectPlay.x					= (Screen.width/6)-55;
		xRectBeintoo.y				= xRectPlay.y+(Screen.height-20)/4+5;
		xRectBeintoo.x				= (Screen.width/6)-55;
		xRectBeintoo.width			= xRectPlay.width;
		xRectBeintoo.height			= xRectBeintoo.width;
		xRectBack.y					= xRectBeintoo.y+(Screen.height-20)/4+5;
		// Back is drawn 20 smaller than the others and shifted 15 to the right.
		xRectBack.height				= xRectBack.height-20;
		xRectBack.width				= xRectBack.width-20;
		xRectBack.x					= xRectBack.x+15;
		
	}
	
	public virtual void OnGUI() {
		GUI.depth					= 0;
		GUI.skin					= invGUI;
		
		if (glevel == 0) {
			GUI.DrawTexture(new Rect(1,1,54,54),texPause);
			if (GUI.Button(new Rect(1,1,54,54)," ",testStyle)) {
				// Moves the panel off screen first, so the first panel frame isn't drawn at its
				// starting x of 1.
				iniRect.x					= -iniRect.width;
				switch0to1();
			}	
		}
		if (glevel == 1) {
			// Button rects are relative to this group, so every button moves with iniRect.x during
			// the slide.
			GUI.BeginGroup(iniRect);
			GUI.DrawTexture(new Rect(1,1,(Screen.width/3)-3,Screen.height-3),texBox);
			GUI.DrawTexture(xRect,texReload,ScaleMode.ScaleToFit);
			if (GUI.Button(xRect," ",testStyle)) {
				Application.LoadLevel(Application.loadedLevelName);
			}
			GUI.DrawTexture(xRectPlay,texPlay,ScaleMode.ScaleToFit);
			if (GUI.Button(xRectPlay," ",testStyle)) {	
				switch1to0();
			}
			GUI.DrawTexture(xRectBeintoo,texBeintoo,ScaleMode.ScaleToFit);
			if (GUI.Button(xRectBeintoo," ",testStyle)) {	
				Application.LoadLevel("localscore");
				
			}
			GUI.DrawTexture(xRectBack,texBack,ScaleMode.ScaleToFit);		
			if (GUI.Button(xRectBack," ",testStyle)) {
				Application.LoadLevel(0);
			}	
			GUI.EndGroup();
		}
		
		
	}
	
	public virtual void switch0to1() {
		glevel					= 1;
		skierAudio.mute			= true;
		// Waits out the 0.5 second slide before setting timeScale to 0.
		StartCoroutine(freezeTime());
		Hashtable	myHashTable;
		myHashTable = new Hashtable();
		// iTween calls updatePos each frame with the tweened value, which sets the panel's x.
		myHashTable.Add("onUpdate","updatePos");
		myHashTable.Add("from",-iniRect.width);
		myHashTable.Add("to",0);
		myHashTable.Add("time",0.5f);
		iTween.ValueTo(gameObject,myHashTable);
		
		
	}
	public virtual void switch1to0() {
		// Time must run again before sliding out, since hidePanel's wait counts scaled time.
		if (!finished) Time.timeScale = 1;
		Hashtable	myHashTable;
		myHashTable = new Hashtable();
		myHashTable.Add("onUpdate","updatePos");
		myHashTable.Add("from",0);
		myHashTable.Add("to",-iniRect.width);
		myHashTable.Add("time",0.5f);
		iTween.ValueTo(gameObject,myHashTable);
		StartCoroutine(hidePanel());
		
	}
	public virtual void updatePos(float newPos) {
		iniRect.x = newPos;
	}
	
	public virtual IEnumerator freezeTime() {
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 0;
	}
	public virtual IEnumerator hidePanel() {
		yield return new WaitForSeconds(0.5f);
		// The pause button returns only after the slide-out ends, so the panel stays drawn while
		// it moves.
		glevel					= 0;
		skierAudio.mute			= false;
	}
	public virtual void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Finish") {
			finished			= true;
			finishedText.renderer.enabled = true;
			switch0to1();
		}
	}
	public virtual void Main() {}
}
