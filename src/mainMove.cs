using UnityEngine;

[System.Serializable]
public class mainMove : MonoBehaviour {

	//max values to cap input
	public WheelCollider mainWheel;
	public int steer_max = 20;
	public int motor_max = 10;
	public int brake_max = 100;
	
	//calculated values
	private float steer;
	private float motor;
	private float brake;
	
	// FixedUpdate is called once per physics step
	public void FixedUpdate () {
	
		//calculate input
		steer = Mathf.Clamp(Input.GetAxis("Horizontal"), -1, 1);
		motor = Mathf.Clamp(Input.GetAxis("Vertical"), 0, 1);
		brake = -1 * Mathf.Clamp(Input.GetAxis("Vertical"), -1, 0);
		
		//set values in wheels
		mainWheel.motorTorque = motor_max * motor;
        mainWheel.brakeTorque = brake_max * brake;
        mainWheel.steerAngle = steer_max * steer;
	}
}
