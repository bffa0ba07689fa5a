/*
 * Spawns the saved vehicle, the child at index PlayerPrefs "vehicle" (0 if unset), at a random
 * spawn point under buspos. It copies the spawn point's position and rotation, activates the
 * vehicle and tags it Player. It then hands the vehicle to the camera and to GameControl.
 * NextVehicle swaps to the next child in order and updates both the same way.
 */
using UnityEngine;

public class VehicleManager : MonoBehaviour {

    float rand;
    public GameObject vehiclePos;
    public GameObject levelmanager;
    public CameraController campos;
    GameObject selectedVehicle;
    public GameControl controls;
    public GameObject buspos;


    int vehiclenum;
	// Use this for initialization
	void Start () {

        vehiclenum = PlayerPrefs.GetInt("vehicle");        
        int rand = Random.Range(0, buspos.transform.childCount);
        transform.GetChild(PlayerPrefs.GetInt("vehicle")).gameObject.transform.position = buspos.transform.GetChild(rand).transform.position;
        transform.GetChild(PlayerPrefs.GetInt("vehicle")).gameObject.transform.rotation = buspos.transform.GetChild(rand).transform.rotation;
        selectedVehicle = transform.GetChild(PlayerPrefs.GetInt("vehicle")).gameObject;
        selectedVehicle.SetActive(true);       
        // characterMovement's pickup ray looks for this tag.
        selectedVehicle.tag = "Player";
        selectedVehicle.SetActive(true);
        campos.SetDefaultCam(selectedVehicle);
        controls.setDefaultControls(selectedVehicle);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void NextVehicle()
    {
        // Wraps around. Example: with 3 children, index 2 goes back to 0.
        if (vehiclenum < transform.childCount - 1)
        {
            vehiclenum++;
        }
        else
        {
            vehiclenum = 0;
        }


        selectedVehicle.SetActive(false);
        selectedVehicle = transform.GetChild(vehiclenum).gameObject;
        selectedVehicle.SetActive(true);
        selectedVehicle.tag = "Player";
        campos.SetDefaultCam(selectedVehicle);
        controls.setDefaultControls(selectedVehicle);
    }
}
