using UnityEngine;

public class SmoothFollow1 : MonoBehaviour
{

    public Transform target;
    public bool cameraSwitch;
    GameObject vehicle;
    public float distance = 15.0f;
    public float height = 5.0f;
    public float heightDamping = 3.0f;
    public float rotationDamping = 3.0f;
    public Transform[] cameraSwitchView;
    int Switch;

    // Use this for initialization
    void Start()
    {
        

    }

    /// <summary>
    /// This only flags the switch. Update then moves on to the next view on the following frame.
    /// </summary>
    public void CamBtn()
    {
        cameraSwitch = true;
    }
    // Update is called once per frame
    void Update()
    {

        if (target)
        {

            if (cameraSwitch == true)
            {
                cameraSwitch = false;
                Switch = Switch + 1;
                // Wraps around to view 0 after the last one. cameraSwitchView has to be non-empty.
                if (Switch > cameraSwitchView.Length - 1)
                {
                    Switch = 0;
                    target = cameraSwitchView[Switch].transform;

                }
                else
                {
                    target = cameraSwitchView[Switch].transform;
                }
            }

            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;

            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

            // Convert the angle into a rotation
            Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            Vector3 pos = target.position;
            // Damped yaw and height are used here, but x and z follow the target straight away at
            // a fixed distance.
            pos -= currentRotation * Vector3.forward * distance;
            pos.y = currentHeight;
            transform.position = pos;


            // Always look at the target
            transform.LookAt(target);
          

        }

    }
}
