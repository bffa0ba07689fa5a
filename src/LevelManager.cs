/*
 * Sets up a level at scene start from saved values. It shows the saved cash. For level numbers 1
 * to 15 it also shows the objective dialog, sets the static passenger count and reveals random
 * parking spots through SetParking. lastparking and passenger are static so other scripts can read
 * them; PassengerDropMovement, for example, walks toward a child of lastparking. Start resets both
 * first, because static fields keep their values across scene reloads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {

    public static int LevelTotalCoin;
    
    public GameObject objectivedialoge;
    public GameObject Civilians;
    private int rand;
    public GameObject parkingpos;
    public static int passenger;
    public Text cashtext;
    public Sprite redpoint;
    /// <summary>
    /// The last spot picked by SetParking. It stays null until SetParking runs, so readers of it
    /// need a level from 1 to 15.
    /// </summary>
    public static GameObject lastparking;

    IEnumerator objectivedisappear()
    {
        yield return new WaitForSeconds(2f);
    }


    /// <summary>
    /// Each pick activates a random child and then detaches it, so it leaves parkingpos and cannot
    /// be picked twice. Example: with 5 children and num 2, the first pick draws from 0 to 4 and
    /// the second from the remaining 4. The final pick gets the red-dot sprite and is then
    /// deactivated, so only the earlier picks stay visible. num must be at least 1 and no more than
    /// the child count.
    /// </summary>
    public void SetParking(int num)
    {
        for (int a = 0; a < num;a++ )
        {
            rand = Random.Range(0, parkingpos.transform.childCount);           
            parkingpos.transform.GetChild(rand).gameObject.SetActive(true);
            lastparking = parkingpos.transform.GetChild(rand).gameObject;
            parkingpos.transform.GetChild(rand).parent = null;
        }
        // Loads the sprite from a Resources folder and sets it on the spot's second child.
        lastparking.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("red-dot");
        lastparking.SetActive(false);
    }

	void Start () {
        lastparking = null;
        passenger = 0;
        // PlayerPrefs.GetInt returns 0 for a missing key, so a new player sees 0 cash.
        cashtext.text = PlayerPrefs.GetInt("cash").ToString();
        // The levels differ only in passenger count: 1,1,1,2,3,2,3,1,2,2,1,3,2,2,3 for levels 1 to
        // 15. Any other number leaves passenger at 0 and places no parking.
        if (PlayerPrefs.GetInt("levelno") == 1)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 1;           
            SetParking(2);
        }
        else if (PlayerPrefs.GetInt("levelno") == 2)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 1;
            SetParking(2);
        }
        else if (PlayerPrefs.GetInt("levelno") == 3)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 1;
            SetParking(2);
        }
        else if (PlayerPrefs.GetInt("levelno") == 4)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 2;
            SetParking(2);
        }
        else if (PlayerPrefs.GetInt("levelno") == 5)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 3;
            SetParking(2);
        }
        else if (PlayerPrefs.GetInt("levelno") == 6)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 2;
            SetParking(2);
        }
        else if (PlayerPrefs.GetInt("levelno") == 7)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 3;
            SetParking(2);
        }
        else if (PlayerPrefs.GetInt("levelno") == 8)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 1;
            SetParking(2);
        }
        else if (PlayerPrefs.GetInt("levelno") == 9)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 2;
            SetParking(2);
        }
        else if (PlayerPrefs.GetInt("levelno") == 10)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 2;
            SetParking(2);
        }

        else if (PlayerPrefs.GetInt("levelno") == 11)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 1;
            SetParking(2);
        }
        else if (PlayerPrefs.GetInt("levelno") == 12)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 3;
            SetParking(2);
        }
        else if (PlayerPrefs.GetInt("levelno") == 13)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 2;
            SetParking(2);
        }
        else if (PlayerPrefs.GetInt("levelno") == 14)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger =2;
            SetParking(2);
        }
        else if (PlayerPrefs.GetInt("levelno") == 15)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 3;
            SetParking(2);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

   
}
