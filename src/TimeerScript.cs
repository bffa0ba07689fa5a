/*
 * Counts down from 9:59 while Constants.starttime is true; GameControl sets that flag when the
 * objective is confirmed. It writes the time as text each frame. At 0:00 it clears the flag, hides
 * the controls and starts the fail coroutine on gamecond.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeerScript : MonoBehaviour {

    // Use this for initialization
    public int min;
    public float sec;
    public GameObject time;
    public GameCompleteScript gamecond;
    public GameObject controls;

    void Start()
    {
       settime();
       
    }

    void settime()
    {
        min = 9;
        sec = 59;
    }
	// Update is called once per frame
	void Update () {

        if (Constants.starttime == true)
        {
            sec = sec - Time.deltaTime;

            // Time is up at 0:00; stopping the timer here starts gameFail only once.
            if (min == 0 && (int)sec == 0)
            {
                Constants.starttime = false;
                controls.SetActive(false);
                StartCoroutine(gamecond.gameFail());
                
            }
            // Rolls the minute over once the whole seconds truncate to 0. Example: 3 min and 0.4
            // sec becomes 2:59.
            if ((int)sec == 0 && min - 1 >= 0)
            {
                min--;
                sec = 59f;
            }

            // Pads seconds below 10 with a leading zero. Minutes never exceed 9, so the fixed "0"
            // prefix gives two digits.
            if ((int)sec < 10)
            {
                time.GetComponent<Text>().text = "0" + min + " : " + "0" + (int)sec;

            }
            else
            {
                time.GetComponent<Text>().text = "0" + min + " : " + (int)sec;

            }
        }
	
	}
}
