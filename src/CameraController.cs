using UnityEngine;

/// <summary>
/// Sits on the camera beside SmoothFollow1. The camera follows the player vehicle, or circles it
/// once the passengers are dropped off.
/// </summary>
public class CameraController : MonoBehaviour {

    public float rotateDistance = 10f;
    public float rotateHeight = 4f;
    public float rotateSpeed = 30f;
    GameObject rotateTarget;
    float angle;

    public void SetDefaultCam(GameObject vehicle)
    {
        rotateTarget = null;
        GetComponent<SmoothFollow1>().target = vehicle.transform;
        GetComponent<SmoothFollow1>().enabled = true;
    }

    /// <summary>
    /// Circles the camera round the vehicle, looking at it, until SetDefaultCam is called again.
    /// </summary>
    public void RotateCam(GameObject vehicle)
    {
        GetComponent<SmoothFollow1>().enabled = false;
        rotateTarget = vehicle;
    }

	// Update is called once per frame
	void Update () {
        if (rotateTarget)
        {
            angle += rotateSpeed * Time.deltaTime;
            transform.position = rotateTarget.transform.position + Quaternion.Euler(0, angle, 0) * new Vector3(0, rotateHeight, -rotateDistance);
            transform.LookAt(rotateTarget.transform);
        }
	}
}
