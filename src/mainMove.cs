using UnityEngine;

[System.Serializable]
public class mainMove : MonoBehaviour {

	//max values to cap input
	public WheelCollider mainWheel;
	public int steer_max = 20;
	public int motor_max = 10;
	public int brake_max = 100;
	
	//calculated values
	private int steer;
	private int motor;
	private int brake;
	
	// FixedUpdate is called once per physics step
	public void FixedUpdate () {
	
		//calculate input
		steer = (int)Mathf.Clamp(Input.GetAxis("Horizontal"), -1, 1);
		motor = (int)Mathf.Clamp(Input.GetAxis("Vertical"), 0, 1);
		brake = (int)(-1 * Mathf.Clamp(Input.GetAxis("Vertical"), -1, 0));
		
		//set values in wheels
		mainWheel.motorTorque = motor_max * motor;
        mainWheel.brakeTorque = brake_max * brake;
        mainWheel.steerAngle = steer_max * steer;
	}
}
