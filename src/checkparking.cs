/*
 * Detects when the car sits inside all four tagged parking triggers and fills a UI bar while it
 * stays there. A full bar at an ordinary stop starts that spot's passengers walking. Once
 * passengerloadcount reaches LevelManager.passenger, the next full bar instead shows the
 * passengers inside the car and completes the level. Trigger callbacks set the flags and the
 * current parking object, and Update reads them every frame to drive the bar, camera and control
 * panel. Hitting a "Finish" object fails the level, and "rain" triggers dim the light for 30
 * seconds.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using UnityEngine.UI;
public class checkparking : MonoBehaviour
{
	//pakking collision
	       
	bool park1,park2,park3,park4;
	float traficspeed;
	/// <summary>
	/// Static flag that is set after an ordinary park and consumed on the next Update pass to start
	/// the passenger walk.
	/// </summary>
	public  static bool parksucces= false;
	public GameObject parkingbar;
	public GameObject controls;
	bool parkingcomplete;
	bool parkingenter;
	/// <summary>
	/// Grandparent of the last parking trigger entered; its "passenger" child supplies the walkers.
	/// </summary>
	GameObject parkingobj;
	public GameCompleteScript gamecond;
	GameObject passenger;
	public static int passengerloadcount;
	bool done;
	public CameraController campos;
	bool passengerloaded;
	bool done1;
	public GameControl controllers;
	float collision_time;
	GameObject wheel_collider;
	WheelCollider[] wcs;
	int passengernum;
	public  GameObject[] TotalPassenger;
	public string[] passengersName;
	public GameObject rain;
	public Light directionalLight;
	public GameObject headLightBtn;
	public GameObject HeadLights;
	bool is_collision_enter;
	bool is_complete;
	// Use this for initialization
	void Start () 
	{
		passengerloaded = false;
		passengerloadcount = 0;
		parksucces = false;
		collision_time = 0;
		is_collision_enter = false;
		is_complete = true;
		// Sized to the level's passenger count; characterDelay fills it and charcatersActive reads
		// it.
		passengersName = new string[LevelManager.passenger];
	}

	int count;
	// Update is called once per frame
	void Update () 
	{
		// The done latch makes this fire once per full entry; OnTriggerExit clears it.
		if(park1 == true && park2 == true && park3 == true && park4 == true && !done)
		{
			done = true;
			parkingcomplete = true;
		}
		// At 0.05 per frame the bar goes from empty to full in roughly 20 frames.
		if(parkingcomplete == true && parkingbar.GetComponent<Image>().fillAmount < 1)
		{
			parkingbar.GetComponent<Image>().fillAmount = parkingbar.GetComponent<Image>().fillAmount + 0.05f;
		}
		else if(parkingcomplete == true && parkingbar.GetComponent<Image>().fillAmount == 1)
		{
			parkingcomplete = false;
			park1 = false;
			park2 = false;
			park3 = false;
			park4 = false;
			parkingbar.GetComponent<Image>().fillAmount = 0;
			// Final stop: the passengers appear in the car, the controls hide, the brake is
			// applied, the camera rotates and the level completes 1.5 s later.
			if(passengerloaded == true)
			{
				StartCoroutine(charcatersActive());
				controls.SetActive(false);
				controllers.BreakButtonPressed();
				campos.RotateCam(this.gameObject);
				StartCoroutine(gamecolpete());
				passengerloaded = false;
			}
			else
			{
				// Ordinary stop: in this same frame the block below starts the walk and hides the
				// controls, and done1 shows them again on the following frame.
				campos.SetDefaultCam(this.gameObject);
				parksucces = true;
				done1 = true;
			}
				
		}
			
		// Checked every frame, so the final stop is armed as soon as enough passengers are
		// counted, unless a walk is just starting.
		if(passengerloadcount >= LevelManager.passenger && !parksucces)
		{
			passengerloaded = true;
			LevelManager.lastparking.SetActive(true);
		}

		if(parksucces == true)
		{
			StartCoroutine(characterDelay());
			parkingobj.transform.GetChild(0).gameObject.SetActive(false);
			parkingobj.transform.GetChild(1).gameObject.SetActive(false);
			controls.SetActive(false);

			done = false;
			parksucces = false;
		}
		else if(done1)
		{

			done1 = false;
			controls.SetActive(true);
		}
	}
	/// <summary>
	/// Every 0.1 s this enables the next name under the car's "Passenger" child and chains itself
	/// until passengernum reaches LevelManager.passenger. With 3 passengers, they appear at about
	/// 0.1, 0.2 and 0.3 s.
	/// </summary>
	IEnumerator charcatersActive()
	{

		yield return new WaitForSeconds(0.1f);

		transform.FindChild("Passenger").FindChild(passengersName[passengernum]).gameObject.SetActive(true);
		passengernum = passengernum + 1;
		if(passengernum < LevelManager.passenger)
		{
			StartCoroutine(charcatersActive());
		}
		else
		{
			StopCoroutine("charcatersActive");
			passengernum = 0;
		}

	}

	/// <summary>
	/// Each pass records the name of child count into passengersName, enables that child's walking,
	/// waits 0.3 s and chains. The car's "Passenger" children must therefore carry the same names.
	/// </summary>
	IEnumerator characterDelay()
	{
				passenger = parkingobj.transform.FindChild("passenger").gameObject;
				passengersName[count] = passenger.transform.GetChild(count).gameObject.name;
				passenger.transform.GetChild(count).gameObject.GetComponent<characterMovement>().enabled = true;
				yield return new WaitForSeconds(0.3f);
				count = count + 1;
				if(count < LevelManager.passenger)
				{
					StartCoroutine(characterDelay());
				}
				else
				{
					StopCoroutine("characterDelay");
					count = 0;
				}
	}
	IEnumerator gamecolpete()
	{
		yield return new WaitForSeconds(1.5f);	
		
		
	gamecond.LevelComplete();
		
	}
	/// <summary>
	/// Any solid contact with a "Finish"-tagged object ends the level as failed.
	/// </summary>
	void OnCollisionEnter(Collision coll)
	{
		if(coll.gameObject.tag == "Finish")
		{
			gamecond.LevelFail();
				
		}
	}

	void OnTriggerEnter(Collider coll)
	{
		if(coll.gameObject.tag == "park1")
		{
			park1 = true;
			// Takes the trigger's parent's parent, so the trigger must sit two levels below the
			// parking object.
			parkingobj = coll.gameObject.transform.parent.gameObject.transform.parent.gameObject;
		}
		if(coll.gameObject.tag == "park2")
		{
			park2 = true;
			parkingobj = coll.gameObject.transform.parent.gameObject.transform.parent.gameObject;
		}
		if(coll.gameObject.tag == "park3")
		{
			park3 = true;
			parkingobj = coll.gameObject.transform.parent.gameObject.transform.parent.gameObject;
		}
		if(coll.gameObject.tag == "park4")
		{
			park4 = true;
			parkingobj = coll.gameObject.transform.parent.gameObject.transform.parent.gameObject;
		}
		if(coll.gameObject.tag == "trafic")
		{
			// Traffic stops while inside this trigger; OnTriggerExit restores speed 5.
			coll.gameObject.GetComponent<UnityEngine.NavMeshAgent>().speed = 0f;
		}
		if(coll.gameObject.tag == "over")
		{
		}
		if(coll.gameObject.tag == "rain")
		{
			// Skipped while rain is already active, so overlapping rain triggers never queue a
			// second RainStop.
			if(rain.activeSelf == false)
			{
						rain.SetActive(true);
						
						directionalLight.shadowStrength = 0;
						directionalLight.intensity = 0;
						StartCoroutine(RainStop());	
			}
			
		}
	}
	IEnumerator RainStop()
	{
		yield return new WaitForSeconds(30);
		rain.SetActive(false);
		

			// Restores fixed values rather than the light's settings from before the rain.
			directionalLight.shadowStrength = 1f;
			directionalLight.intensity = 0.8f;
	}
	void OnTriggerExit(Collider coll)
	{
		if(coll.gameObject.tag == "trafic")
		{
			coll.gameObject.GetComponent<UnityEngine.NavMeshAgent>().speed = 5f;
		}	
		// Leaving any one trigger drops all bar progress, so the car must re-enter and fill again
		// from zero.
		if(coll.gameObject.tag == "park1")
		{
			park1 = false;
			done = false;
			parkingcomplete = false;
			parkingbar.GetComponent<Image>().fillAmount = 0;
		}
		if(coll.gameObject.tag == "park2")
		{
			park2 = false;
			done = false;
			parkingcomplete = false;
			parkingbar.GetComponent<Image>().fillAmount = 0;
		}
		if(coll.gameObject.tag == "park3")
		{
			park3 = false;
			done = false;
			parkingcomplete = false;
			parkingbar.GetComponent<Image>().fillAmount = 0;
		}
		if(coll.gameObject.tag == "park4")
		{
			park4 = false;
			done = false;
			parkingcomplete = false;
			parkingbar.GetComponent<Image>().fillAmount = 0;
		}
	}
}
