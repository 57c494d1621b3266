/*
 * Tracks player health, lowering it on hard collisions and on direct customHit calls. Each loss is
 * animated by an iTween value tween that calls updateHealth with the intermediate values, and
 * OnGUI draws the bar from the current health. When a hit would exceed the remaining health,
 * playerDie freezes the rigidbody, shows the dead text and loads the localscore scene two seconds
 * later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HealthBar : MonoBehaviour {
	public	GameObject		dude;
	public	Texture2D		emptyHealh;
	public	Texture2D		fillColorTex;
	public	float		health;
	public	float		maxTolerance;
	public	GUITexture		deadText_1;
	public	AudioClip		ouch;
	public	float		time4;
	public float		newTime;
	public float		bestTime;
	
	public	int 		strike;
	public	int  		rag;
	public	int		rHealth;
	
	public virtual void OnCollisionEnter(Collision collision) {
		int		hitDamage;
		// Only impacts faster than 2 count, and objects on layer 9 never cause damage. For
		// example, a speed of 5 gives 25 damage, or 50 when the ragdoll preference is 1. The
		// preference is reset to 0, so it doubles just one hit.
		if (collision.relativeVelocity.magnitude > 2.0 && collision.gameObject.layer != 9) {
			AudioSource.PlayClipAtPoint(ouch, collider.transform.position);
			hitDamage = (int)(20 + collision.relativeVelocity.magnitude);
			rag = PlayerPrefs.GetInt("ragdoll");
			if (rag == 1) {
				hitDamage *= 2;
				PlayerPrefs.SetInt("ragdoll",0);
			}
			
			// A lethal hit removes only what remains, so the tween ends at zero rather than below
			// it.
			if (hitDamage > health) {
				RemoveHealth((int)health);
				StartCoroutine(playerDie());
			}else RemoveHealth(hitDamage);
		}
		
	}
	
	public virtual void OnGUI() {
		GUI.DrawTexture(new Rect(Screen.width-130,1,128,16),emptyHealh);
		// The fill width scales with health, so a health of 100 fills 123 pixels.
		GUI.DrawTexture(new Rect(Screen.width-128,2,health*1.23f,12),fillColorTex);
		
	}
	
	public virtual void RemoveHealth(int amount) {
		Hashtable	myHashTable;
		
		myHashTable = new Hashtable();
		myHashTable.Add("OnUpdate","updateHealth");
		myHashTable.Add("from",health);
		// Health is not lowered at once. The tween moves it to the target over 2 seconds, so any
		// check on health during that time sees a value that is still falling.
		myHashTable.Add("to",health-amount);
		myHashTable.Add("time",2);
		iTween.ValueTo(gameObject,myHashTable);
	}
	
	public virtual void updateHealth(float cHealth) {
		health = cHealth;
	}
	
	public virtual IEnumerator playerDie() { 
		rigidbody.isKinematic	= true;
		deadText_1.enabled				= true;
		yield return new WaitForSeconds(2);	
		Application.LoadLevel("localscore");
	}
	public virtual void customHit(int strike) {
		// Removes 30 while more than 30 remains; otherwise it empties health and starts the death
		// sequence.
		if(health>30) 	RemoveHealth(30);
		else		{
				RemoveHealth((int)health);
				StartCoroutine(playerDie());
		}
	}
	public virtual void Main() {}
}
