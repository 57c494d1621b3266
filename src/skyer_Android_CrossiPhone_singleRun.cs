/*
 * Drives a tilt-controlled skier. The accelerometer is calibrated to the pose held at start and
 * feeds Update, which sets wheel motor and brake torque from forward tilt and steering torque from
 * sideways tilt. Update also tracks when the rider leaves and touches the ground, throws the rider
 * into a ragdoll on a badly turned landing, and picks carve, fast, ski or idle animations. A run
 * timer counts until a trigger tagged finish stops it, and finishGame then stores the best and
 * latest times in PlayerPrefs and loads the score scene.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class skyer_Android_CrossiPhone_singleRun : MonoBehaviour
{
    public Animation animationComp;
    public ParticleEmitter trailParticle;
    public float maxSpeed;
    public float speedProgression;
    public float turnProgression;
    public WheelCollider wheel;
    public Vector3 dir;
    public float brakeFactor;
    public int trickType = -1;
    public GameObject skinedMesh;
    public ragdoll radDollObj;
    public float score;
    public float Scorefactor;
    public cameraScript cScript;
    public GameObject secObj;
    public Vector3 eulerAnglesX;
    public Mesh[] numberArray;
    public MeshFilter[] numberDisplay;
    public Texture2D buttonA;
    public Texture2D buttonB;
    public GUISkin hideSkin;
    public GameObject healthBar;
    public GameObject boulder;
    public GUITexture finished;
    public bool stop;
    public float time;
    public GUIStyle scorestyle;
    public float newTime;
    public float bestTime;
    public int cacheScore;
    public float time2;
    private bool playing = true;
    private WheelHit outHit;
    /// <summary>
    /// Set once in Start by CalibrateAccelerometer; FixAcceleration multiplies every reading by it.
    /// </summary>
    private Quaternion calibrationQuaternion;
    private float canRotate = 1;
    private bool canSteer = true;
    private bool canAnimate = true;
    private bool landingDone;
    private bool takeoffDone;
    private float timeCache;
    private bool grounded;
    private bool needsFade = true;
    private int fadeColor;
    private bool type;
    public Vector3 fixedAcceleration;
    public float rawTurn;
    public float rawThrust;

    public void Awake()
    {
        type = false;
    }

    public void OnCollisionEnter()
    {
        canRotate = 1;
    }

    public void OnCollisionExit()
    {
        canRotate = 0;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "finish")
        {
            stop = true;
            StartCoroutine(finishGame());
        }
    }

    public IEnumerator Start()
    {
        if (type)
        {
            score = 10000;
        }
        // The trail starts with no emission, and Update raises it once speed passes 3.
        trailParticle.minEmission = 0;
        trailParticle.maxEmission = 0;
        // Calibrating here makes the device pose at launch read as neutral, with no thrust and no
        // steering.
        CalibrateAccelerometer();
        yield return new WaitForSeconds(5);
        // After five seconds the object named rock is cloned at a fixed point.
        boulder = GameObject.Find("rock");
        Instantiate(boulder, new Vector3(894, 580, 1940), Quaternion.identity);
    }

    public void Update()
    {
        // The timer runs until the finish trigger sets stop; time2 is that time rounded to two
        // decimals, and it is the value shown and saved.
        if (!stop)
        {
            time += Time.deltaTime;
            time2 = (float)Math.Round(time, 2);
        }
        if (type)
        {
            updateScore();
        }
        fixedAcceleration = FixAcceleration(Input.acceleration);
        float speed = rigidbody.velocity.magnitude;

        // Below maxSpeed, x above -0.05 drives the wheel: x 0.5 at dt 0.02 gives 520*0.02*0.5 =
        // 5.2 torque, and lower x brakes. At or above maxSpeed it brakes, twenty times harder
        // unless x is positive: speed 25, maxSpeed 20 and brakeFactor 2 give 10 or 200.
        if (speed < maxSpeed)
        {
            if (fixedAcceleration.x > -0.05f)
            {
                wheel.motorTorque = 520 * Time.deltaTime * Mathf.Abs(fixedAcceleration.x);
                wheel.brakeTorque = 0;
            }
            else
            {
                wheel.brakeTorque = Mathf.Abs((speed - maxSpeed) * brakeFactor * 20);
            }
        }
        else if (fixedAcceleration.x > 0)
        {
            wheel.brakeTorque = Mathf.Abs((speed - maxSpeed) * brakeFactor);
        }
        else
        {
            wheel.brakeTorque = Mathf.Abs((speed - maxSpeed) * brakeFactor * 20);
        }

        // canSteer is reset each frame, then cleared by these yaw limits or by being airborne, so
        // steering and carve animations apply only on the ground outside those cases.
        canSteer = true;
        if (transform.eulerAngles.y > 240 && fixedAcceleration.y < 0)
        {
            canSteer = false;
        }
        if (transform.eulerAngles.y < 140 && fixedAcceleration.y > 0)
        {
            canSteer = false;
        }

        grounded = wheel.GetGroundHit(out outHit);
        if (!grounded)
        {
            canSteer = false;
            // Stamped on every airborne frame, so it holds the last time the wheel was off the
            // ground.
            timeCache = Time.time;
            cScript.holdRotation();
            // takeoffDone makes the airborne setup run once per jump; clearing landingDone lets
            // landing run once.
            if (!takeoffDone)
            {
                trailParticle.emit = false;
                audio.Pause();
                canAnimate = false;
                takeoffDone = true;
                landingDone = false;
            }
        }
        else if (!landingDone)
        {
            // This also runs on the first grounded frame of the run, because landingDone starts
            // false. A body yaw between 60 and 300 degrees is more than 60 degrees off straight,
            // so the yaw is zeroed and the rider crashes.
            float localY = secObj.transform.localRotation.eulerAngles.y;
            if ((localY < 300 && localY > 60) || !playing)
            {
                Quaternion rotation = secObj.transform.localRotation;
                Vector3 angles = rotation.eulerAngles;
                angles.y = 0;
                rotation.eulerAngles = angles;
                secObj.transform.localRotation = rotation;
                doRagdoll();
            }
            trailParticle.emit = true;
            audio.Play();
            cScript.releaseRotation();
            takeoffDone = false;
            landingDone = true;
            trickType = -1;
            canAnimate = true;
        }

        // Sound and trail scale with speed: at 20 the volume is 0.5 and emission spans 60 to 110.
        if (speed > 3)
        {
            audio.volume = speed / 40;
            trailParticle.minEmission = speed * 3;
            trailParticle.maxEmission = speed * 5.5f;
            if (canSteer)
            {
                if (Mathf.Abs(fixedAcceleration.y) > 0.11f)
                {
                    // Steering falls off as 4/speed: speed 8, tilt 0.5, turnProgression
                    // 100, dt 0.02 gives 0.5 degrees.
                    wheel.steerAngle = 1 / (speed / 4) * fixedAcceleration.y * turnProgression * Time.deltaTime;
                    rigidbody.AddRelativeTorque(Vector3.up * fixedAcceleration.y * turnProgression * 2 * Time.deltaTime);
                }
                if (canAnimate)
                {
                    // Tilt past 0.11 either way picks a carve; otherwise the choice is Fast above
                    // half of maxSpeed, else Ski.
                    if (fixedAcceleration.y < -0.11f)
                    {
                        animationComp.CrossFade("CarveRight", 0.35f);
                    }
                    else if (fixedAcceleration.y > 0.11f)
                    {
                        animationComp.CrossFade("CarveLeft", 0.35f);
                    }
                    else if (speed > maxSpeed / 2)
                    {
                        animationComp.CrossFade("Fast", 0.8f);
                    }
                    else
                    {
                        animationComp.CrossFade("Ski", 0.8f);
                    }
                }
            }
        }
        else
        {
            if (Mathf.Abs(fixedAcceleration.y) > 0.11f)
            {
                // At low speed only torque turns the rider, with twice the multiplier of the
                // moving case.
                rigidbody.AddRelativeTorque(Vector3.up * fixedAcceleration.y * turnProgression * 4 * Time.deltaTime);
            }
            animationComp.CrossFade("idle", 0.2f);
        }
    }

    public float getWeight(float acceleration)
    {
        // At 2.1 or above the weight is 100; below that, 0.6 gives (2.1-0.6)*100 = 150 and 0 gives
        // 210.
        acceleration = Mathf.Abs(acceleration);
        return acceleration >= 2.1f ? 100 : (2.1f - acceleration) * 100;
    }

    public void CalibrateAccelerometer()
    {
        Vector3 accelerationSnapshot = Input.acceleration;
        // Inverting the rotation from (0,0,-1) to this reading means the same reading, once fixed,
        // points along (0,0,-1) with zero x and y.
        Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0, 0, -1f), accelerationSnapshot);
        calibrationQuaternion = Quaternion.Inverse(rotateQuaternion);
    }

    public Vector3 FixAcceleration(Vector3 acceleration)
    {
        return calibrationQuaternion * acceleration;
    }

    public void OnGUI()
    {
        GUI.Label(new Rect(Screen.width / 2 - 25, 20, 200, 50), "" + time2, scorestyle);
        if (!type)
        {
            GUI.skin = hideSkin;
        }
    }

    public void doRagdoll()
    {
        radDollObj.switchToRagdoll();
        // The rounded time at the crash is stored under time3, and the health bar is sent a hit of
        // 20.
        PlayerPrefs.SetFloat("time3", time2);
        healthBar.SendMessage("customHit", 20);
    }

    public IEnumerator finishGame()
    {
        // Making the body kinematic freezes the rider at the finish.
        rigidbody.isKinematic = true;
        finished.enabled = true;
        bestTime = PlayerPrefs.GetFloat("bestTime");
        // GetFloat returns 0 for a missing key, so without HasKey a first run would compare
        // against 0 and never be stored.
        if (!PlayerPrefs.HasKey("bestTime") || time2 <= bestTime)
        {
            PlayerPrefs.SetFloat("bestTime", time2);
        }
        PlayerPrefs.SetFloat("newTime", time2);
        yield return new WaitForSeconds(3);
        Application.LoadLevel("localscore");
    }

    public void stopIt()
    {
        needsFade = false;
    }

    public void AddForce()
    {
        // An impulse of 30 along world -Z, sent through SendMessage by the speed power-up.
        rigidbody.AddForce(new Vector3(0, 0, -30), ForceMode.Impulse);
    }

    public void updateScore()
    {
        int shownScore;
        if (!type)
        {
            shownScore = Mathf.RoundToInt(score);
        }
        else
        {
            shownScore = (int)Mathf.Round(score / Time.timeSinceLevelLoad);
        }
    }

    public void AddScore()
    {
        score += 10;
        updateScore();
    }
}
