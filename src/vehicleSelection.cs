/*
 * Drives a vehicle picker in which each child of vehicle is one model, shown one at a time by
 * index vehiclecount. The choice is saved as "vehicle", and ownership is kept per index as
 * "vehicle{i}lock" == 1. Buying spends "cash" and unlocks the current index. Play advances to the
 * next scene only while the lock overlay is hidden, and Back returns to the previous one.
 */
using UnityEngine;
using UnityEngine.UI;

public class vehicleSelection : MonoBehaviour 
{

	public GameObject vehiclelock;
	public GameObject lockedDialoge;
	public GameObject vehicle;
	public Text cashtext;
	public Text vehicleprice;
	public GameObject Buybtn;
	int vehiclecount;
	public int[] vehicleprices;
	public SoundManager sound;
	// Use this for initialization
	void Start ()
	{
		// Every time the screen opens, the selection resets to 0 and vehicle 0 is marked owned.
		// Child 0 is expected to be the one shown at start.
		PlayerPrefs.SetInt("vehicle",0);
		PlayerPrefs.SetInt("vehicle0lock",1);
		setcash();
		SetLock();
	}
	void setcash()
	{
		cashtext.text = PlayerPrefs.GetInt("cash",0).ToString();
	}
	/// <summary>
	/// Only the active child matters. A lock value of 1 hides the buy button and overlay, and any
	/// other value, including an absent key read as 0, shows them with the price.
	/// </summary>
	void SetLock()
	{
		for(int i = 0;i < vehicle.transform.childCount;i++)
		{
			if(vehicle.transform.GetChild(i).gameObject.activeSelf == true)
			{
				if(PlayerPrefs.GetInt("vehicle"+i+"lock") == 1)
				{
					Buybtn.SetActive(false);
					vehiclelock.SetActive(false);
				}
				else
				{
					Buybtn.SetActive(true);
					vehiclelock.SetActive(true);
					vehicleprice.text  = vehicleprices[vehiclecount].ToString();
				}
			}
		}
	}
	public void Locked(GameObject obj)
	{
		// Pressed buttons shrink to 0.8 and ButtonReleased returns them to 1.
		obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		lockedDialoge.GetComponent<Image>().enabled = true;
		lockedDialoge.transform.GetChild(0).gameObject.SetActive(true);

	}
	public void lockedOKBtn(GameObject obj)
	{
		obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		lockedDialoge.GetComponent<Image>().enabled = false;
		lockedDialoge.transform.GetChild(0).gameObject.SetActive(false);

	}
	public void BuyBtn(GameObject obj)
	{
		sound.ButtonClickSound();
		// If cash is short, nothing happens beyond the click sound.
		if(PlayerPrefs.GetInt("cash") >= vehicleprices[vehiclecount])
		{
		PlayerPrefs.SetInt("cash",(PlayerPrefs.GetInt("cash")-vehicleprices[vehiclecount]));
		PlayerPrefs.SetInt("vehicle"+vehiclecount+"lock",1);
		setcash();
		SetLock();
		}
	}
	// Update is called once per frame
	void Update () 
	{
	}
	public void ButtonReleased(GameObject btn)
	{
		btn.transform.localScale = new Vector3(1f,1f,1f);
	}
	public void NextVehicle(GameObject obj)
	{
		sound.ButtonClickSound();
		obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		vehicle.transform.GetChild(vehiclecount).gameObject.SetActive(false);
		// Wraps around: with 3 children, index 2 goes to 0.
		if(vehiclecount+1 <= vehicle.transform.childCount - 1)
		{
			vehiclecount = vehiclecount + 1;
		}
		else 
		{
			vehiclecount = 0;
		}
		vehicle.transform.GetChild(vehiclecount).gameObject.SetActive(true);
		PlayerPrefs.SetInt("vehicle",vehiclecount);
		SetLock();
	}
	public void PrevVehicle(GameObject obj)
	{
		sound.ButtonClickSound();
		obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		vehicle.transform.GetChild(vehiclecount).gameObject.SetActive(false);
		// Wraps around: index 0 goes to the last child.
		if(vehiclecount -1 >= 0)
		{
			vehiclecount = vehiclecount - 1;
		}
		else 
		{
			vehiclecount = vehicle.transform.childCount - 1;
		}
		vehicle.transform.GetChild(vehiclecount).gameObject.SetActive(true);
		PlayerPrefs.SetInt("vehicle",vehiclecount);
		SetLock();
	}
	public void Play(GameObject obj)
	{
		sound.ButtonClickSound();
		obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);

		// The lock overlay doubles as the gate, so a locked vehicle cannot start play.
		if(vehiclelock.activeSelf == false)
		{
			Application.LoadLevel(Application.loadedLevel+1);
		}
	}
	public void Back(GameObject obj)
	{
		sound.ButtonClickSound();
		obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		Application.LoadLevel(Application.loadedLevel-1);
	}
}
