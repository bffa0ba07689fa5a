using UnityEngine;

/// <summary>
/// Sits on each vehicle and drives it from the values GameControl's buttons set: ApplyRace 1 race,
/// -1 reverse, 0 none; ApplyBreak 1 or 0; steer -1 left, 0, 1 right.
/// </summary>
public class CarUserControl : MonoBehaviour {

    public float ApplyRace;
    public float ApplyBreak;
    public float steer;
    public float maxSpeed = 12f;
    public float acceleration = 6f;
    public float brakeForce = 20f;
    public float rollingDrag = 3f;
    public float turnSpeed = 60f;
    float speed;

	// Update is called once per frame
	void Update () {
        // Time.deltaTime is 0 while paused, so the vehicle holds still.
        if (ApplyBreak != 0)
        {
            speed = Mathf.MoveTowards(speed, 0, brakeForce * Time.deltaTime);
        }
        else if (ApplyRace != 0)
        {
            speed = Mathf.Clamp(speed + ApplyRace * acceleration * Time.deltaTime, -maxSpeed / 2, maxSpeed);
        }
        else
        {
            speed = Mathf.MoveTowards(speed, 0, rollingDrag * Time.deltaTime);
        }
        // It turns only while it moves, and the other way round when reversing.
        transform.Rotate(0, steer * turnSpeed * Time.deltaTime * Mathf.Clamp(speed / 3, -1, 1), 0);
        transform.position = transform.position + transform.forward * speed * Time.deltaTime;
	}
}
