/*
 * Drives a skier on one wheel collider from a tilted accelerometer, read through a rotation fixed
 * at Start. Update turns forward tilt into motor or brake torque under maxSpeed, and sideways tilt
 * into steering, body torque and carving animations. It also watches ground contact to run one
 * takeoff step and one landing step for each jump. While the skier is airborne, OnGUI's two
 * on-screen buttons play the trick picked by trickType, which trigger tags set, adding to score
 * and spinning secObj. Landing with secObj badly turned, or with a trick still held, switches to
 * the ragdoll and damages the health bar.
 */
using UnityEngine;

[System.Serializable]
public class skyer : MonoBehaviour {
	//movement
	public float maxSpeed;
	public float speedProgression;
	public Animation animationComp;
	public ParticleEmitter trailParticle;
	public float turnProgression;
	public WheelCollider wheel;
	public Vector3 dir;
	public float brakeFactor;
	
	//tricks
	public int trickType = -1;
	public GameObject skinedMesh;
	public ragdoll radDollObj;
	public float score;
	public float Scorefactor;
	public cameraScript cScript;
	public GameObject secObj;
	public Vector3 eulerAnglesX;
	/// <summary>
	/// Set false while a trick button is held and back to true only when no button is held in the
	/// air. A landing with it false triggers the ragdoll.
	/// </summary>
	private bool playing = true;
	
	//compability
	private WheelHit outHit;
	
	//accelometer
	private Quaternion calibrationQuaternion;
	public Vector3 fixedAcceleration;
	public float rawTurn;
	public float rawThrust;
	
	//movement updates
	private float canRotate = 1;
	private bool canSteer = true;
	private bool canAnimate = true;
	/// <summary>
	/// These two latches alternate so that the takeoff and landing blocks in Update each run once
	/// per jump.
	/// </summary>
	private bool landingDone = false;
	private bool takeoffDone = false;
	private float timeCache;
	private bool grounded;
	

	
	//on front scores
	public Mesh[] numberArray;
	/// <summary>
	/// Digit slots filled by updateScore, with slot 0 holding the ones digit.
	/// </summary>
	public MeshFilter[] numberDisplay;
	private bool needsFade = true;
	private int fadeColor = 0;	
	public Color[] hColors; //0 white - 1 bleu - 2 vert - 3 jaune
	public GameObject mainMaterial;
	public Material mainMaterialX;
	
	public Texture2D buttonA;
	public Texture2D buttonB;
	public GUISkin hideSkin;
	/// <summary>
	/// When true, score starts at 99999 and Update shows the score divided by seconds since level
	/// load.
	/// </summary>
	public bool type;
	public GameObject healthBar;


	//on collide ....
	public void OnCollisionEnter(){canRotate = 1;}
	/// <summary>
	/// canRotate multiplies both steering and body torque, so turning is off between a collision
	/// exit and the next enter.
	/// </summary>
	public void OnCollisionExit(){canRotate = 0;}
	public void OnTriggerEnter(Collider other)
	{
			// Every trigger tag other than "finish" must be an integer string, since int.Parse
			// throws on anything else.
			if (other.transform.tag!="finish")	trickType = int.Parse(other.transform.tag);
			else finishGame();
	}
	public void Start()
	{
		if (type==true)	score = 99999;
		mainMaterial.renderer.material.color = hColors[0];
		// Trail emission stays at zero until Update sees a speed above 3.
		trailParticle.minEmission = 0;
		trailParticle.maxEmission = 0;
		// The device pose held at start becomes the neutral reading.
		CalibrateAccelerometer();
	}
	public void Update () 
	{
	//update surface (type)
	if (type==true)updateScore();
	//adjust acceleration according to the current calibration
	fixedAcceleration = FixAcceleration(Input.acceleration);
	
		//front wheel force (acceleration)
		float speed = rigidbody.velocity.magnitude;
		//cap fast speed
		if (speed < maxSpeed)
		{
		 // Forward tilt drives the wheel in proportion. For example x = 0.5 with a 0.02 s frame
		 // gives 520 * 0.02 * 0.5 = 5.2.
		 if (fixedAcceleration.x > -0.05f)
		 {
			wheel.motorTorque = 520 * Time.deltaTime * Mathf.Abs(fixedAcceleration.x);
			Debug.Log(520 * Time.deltaTime * Mathf.Abs(fixedAcceleration.x));
			Debug.Log(32* Time.deltaTime);
			wheel.brakeTorque = 0;
		 }
		 else
		 {
		  // Below maxSpeed, speed - maxSpeed is negative, so leaning back brakes harder the slower
		  // the skier is going.
		  wheel.brakeTorque = Mathf.Abs((speed-maxSpeed)*brakeFactor*20);
		 }
		}
		//slow smoothly down
		else
		{
			// Above maxSpeed, braking grows with the excess. Speed 22, maxSpeed 20 and brakeFactor
			// 5 give 10 when leaning forward and 200 when leaning back.
			if (fixedAcceleration.x > 0)wheel.brakeTorque = Mathf.Abs((speed-maxSpeed)*brakeFactor);
			else wheel.brakeTorque = Mathf.Abs((speed-maxSpeed)*brakeFactor*20);
			
		}
		//rotation (with momentum) verry experimental							
		//force
		canSteer = true; // turn phase
		// Steering is refused when yaw is past 240 or under 140 and the tilt would push it further
		// out.
		if (transform.eulerAngles.y > 240 && fixedAcceleration.y < 0) canSteer = false;
		if (transform.eulerAngles.y < 140 && fixedAcceleration.y > 0)canSteer = false;
		grounded = wheel.GetGroundHit (out outHit);
		//fali backwards on jump
		if (grounded == false)
		{
			canSteer = false;
			timeCache = Time.time;
			cScript.holdRotation();
			// Runs only on the first airborne frame: it stops the trail and sound and freezes
			// animation changes.
			if (takeoffDone==false)
			{
				trailParticle.emit = false;
				audio.Pause();
				canAnimate = false;
				takeoffDone = true;
				landingDone = false;
			}
		}
		
		//landing sequence
		else
		{
			if (landingDone==false)
			{
				// A local yaw between 60 and 300 means landing more than 60 degrees off straight.
				// The yaw is zeroed before the ragdoll takes over.
				if ((secObj.transform.localRotation.eulerAngles.y < 300 && secObj.transform.localRotation.eulerAngles.y > 60) || playing == false)
				{
				Quaternion landRotation = secObj.transform.localRotation;
				Vector3 landAngles = landRotation.eulerAngles;
				landAngles.y = 0;
				landRotation.eulerAngles = landAngles;
				secObj.transform.localRotation = landRotation;
				doRagdoll();
				}
				trailParticle.emit = true;
				audio.Play();
				cScript.releaseRotation();
				takeoffDone = false;
				landingDone = true;
				// Clearing trickType means the next jump needs a new trigger before the buttons do
				// anything.
				trickType = -1;
				canAnimate = true;
			}
		}
		if (speed > 3) // non acciddenty turn 
		{
		// Volume reaches 1 at speed 40.
		audio.volume = speed/40;
		trailParticle.minEmission = speed*3;
		trailParticle.maxEmission = speed*5.5f;
		if (canSteer == true)
		{
			// Tilt under 0.11 is a dead zone. Steer angle shrinks as speed rises: speed 8, tilt
			// 0.5 and turnProgression 10 give 0.5 * 0.5 * 10 = 2.5.
			if (Mathf.Abs(fixedAcceleration.y) > 0.11f)
			{
			//front
			wheel.steerAngle = 1/(speed/4)*fixedAcceleration.y*turnProgression*canRotate;
			//main
			rigidbody.AddRelativeTorque (Vector3.up*fixedAcceleration.y*turnProgression*canRotate*2);
			}
			//animation for foward and turn;
			if (canAnimate == true)
			{
				if (fixedAcceleration.y < -0.11f)
				{
					animationComp.CrossFade("CarveRight",0.35f);
				}
				else if (fixedAcceleration.y > 0.11f)
				{
					animationComp.CrossFade("CarveLeft",0.35f);
				}
				else if (speed > maxSpeed/2)
				{
					animationComp.CrossFade("Fast",0.8f);
				}				
				else
				{
					animationComp.CrossFade("Ski",0.8f);
				}
			}
		}
		}
		else //accidnetly turn
		{
			// At speed 3 or less, only the body turns and the idle animation plays.
			if (Mathf.Abs(fixedAcceleration.y) > 0.11f)rigidbody.AddRelativeTorque (Vector3.up*fixedAcceleration.y*turnProgression*canRotate*2); //main
			animationComp.CrossFade("idle",0.2f);
			
		}
		
	}
	//calibrate accelerometer prior to getting the actual acceleration and stores the negative value of the common acceleration. 
	public float getWeight(float acceleration)
	{
	// Gives 100 at 2.1 or more, otherwise (2.1 - |a|) * 100. For example 0.6 gives 150.
	acceleration = Mathf.Abs(acceleration);
	if (acceleration >= 2.1f)
	return 100;
	else
	return (2.1f - acceleration) * 100;
	}
	public void CalibrateAccelerometer () {
		Vector3 accelerationSnapshot = Input.acceleration;
		// The inverse of this rotation turns later readings so that the pose held now reads as (0,
		// 0, -1).
		Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0, 0, -1), accelerationSnapshot);
		//create identity matrix ... rotate our vector
		calibrationQuaternion = Quaternion.Inverse(rotateQuaternion);
	}

	//modify acceleration
	public Vector3 FixAcceleration (Vector3 acceleration) {
	
		return calibrationQuaternion * acceleration;
	}
	public void OnGUI(){
	GUI.skin = hideSkin;
	GUI.DrawTexture(new Rect (Screen.width-100,Screen.height - 200,90,90),buttonA);
	GUI.DrawTexture(new Rect (Screen.width-150,Screen.height - 100,90,90),buttonB);
		
		// RepeatButton stays true while held, so the score and spin below add up per second.
		// Button A is checked first and wins if both are held.
		if (GUI.RepeatButton (new Rect (Screen.width-100,Screen.height - 200,90,90)," "))
		{
			updateScore();
			// Tags 0 to 2 pick tricks and 4 only crouches. At -1, which every landing sets, the
			// buttons do nothing.
			switch (trickType)
			{
			case 0 : 
					 fadeColor = 3;
					 animationComp.CrossFade("TwistLeftLookRight",0.2f);
					 score+=400*Time.deltaTime;
					  Vector3 spinAngles = secObj.transform.eulerAngles;
					  // Spins at 210 degrees per second while held.
					  spinAngles.y += 210*Time.deltaTime;
					  secObj.transform.eulerAngles = spinAngles;
					  playing = false;
					break;
			case 1 : 
					 fadeColor = 1;
					 animationComp.CrossFade("SpreadEagle",0.2f);
					 score+=50*Time.deltaTime;
					 playing=false;
					break;
			case 2 : fadeColor = 1;
					 animationComp.CrossFade("CrouchCross",0.3f);
					 score+=100*Time.deltaTime;
					 playing=false;
					break;
			case 4 : animationComp.CrossFade("CrouchCross",1);
					break;
			}
		}
		else if (GUI.RepeatButton (new Rect (Screen.width-150,Screen.height - 100,90,90)," "))
		{
			updateScore();
			switch (trickType)
			{
			case 0 :
					 fadeColor = 1;
					 animationComp.CrossFade("Daffy",0.2f);
			 		 score+=100*Time.deltaTime;
			 		 playing=false;
					break;
			case 1 : 
					 fadeColor = 3;
					 animationComp.CrossFade("TwistRightLookLeft",0.2f);
					 score+=400*Time.deltaTime;
					  Vector3 spinAngles = secObj.transform.eulerAngles;
					  spinAngles.y -= 210*Time.deltaTime;
					  secObj.transform.eulerAngles = spinAngles;
					 playing = false;
					break;
			case 2 : fadeColor = 2;
					 animationComp.CrossFade("Pooling",0.2f);
					 score+=100*Time.deltaTime;
					 playing=false;
					break;
			case 4 : animationComp.CrossFade("CrouchCross",1);
					break;
			}
		}
		else
		{
			// With no button held, a grounded skier gets secObj's rotation reset to eulerAnglesX.
			// An airborne one goes idle and clears the held-trick flag.
			fadeColor = 0;
			if (landingDone == true)
			{
				Quaternion resetRotation = secObj.transform.localRotation;
				resetRotation.eulerAngles = eulerAnglesX;
				secObj.transform.localRotation = resetRotation;
			}
			else
			{
				animationComp.CrossFade("idle",0.2f);
				playing = true;
			}
	
		}
	}
	public void doRagdoll()
	{
		radDollObj.switchToRagdoll();
		// Calls customHit with 20 on the health bar object's scripts.
		healthBar.SendMessage("customHit", 20);
	}
	public void finishGame()
	{
		// A kinematic body no longer moves under physics.
		rigidbody.isKinematic = true;
	}

	public void AddForce()
	{
		rigidbody.AddForce(new Vector3(0,0, -25),ForceMode.Impulse);
	}
	public void stopIt()
	{
		needsFade = false;
	}
	public void updateScore()
	{
	int shownScore;
	int averageScore;
	int digitIndex = 0;
	// Digits are written from the ones digit upward until nothing is left. So 345 fills slots 0 to
	// 2 with 5, 4 and 3, and a score of 0 writes nothing.
	if (type == false)
	{
	shownScore = Mathf.RoundToInt(score);
	while (shownScore!=0 )
	{
	numberDisplay[digitIndex].mesh = numberArray[shownScore%10];
	shownScore = shownScore/10;
	digitIndex+=1;
	}
	}
	else
	{
	// The average is capped at 99999. Slots 3 and 4 are zeroed first; a score of 99999 after 50 s
	// gives 2000, so slots 0 to 4 show 0, 0, 0, 2 and 0.
	averageScore = (int)Mathf.Round( Mathf.Min(99999, score/Time.timeSinceLevelLoad) );
	numberDisplay[4].mesh = numberArray[0];
	numberDisplay[3].mesh = numberArray[0];
	while (averageScore!=0 )
	{
	numberDisplay[digitIndex].mesh = numberArray[averageScore%10];
	averageScore = averageScore/10;
	digitIndex+=1;
	}
	}
	}
	public void AddScore()
	{
	score+=10;
	}
}
