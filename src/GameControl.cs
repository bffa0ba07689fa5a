/*
 * Routes on-screen button events to the player's car controller and to the game-flow screens.
 * VehicleManager passes the active vehicle to setDefaultControls, which caches its CarUserControl
 * and its HeadLight child. The drive, brake and steer handlers need that call first, because they
 * write ApplyRace, ApplyBreak and steer on the cached controller. Pause sets Time.timeScale to 0.
 * Resume, restart, main menu, next level and objective-ok each set it back to 1 before they
 * continue. Most pressed handlers shrink the button to 0.8 scale, and the release handlers restore
 * it to 1.
 */
using UnityEngine;

public class GameControl : MonoBehaviour {

    private CarUserControl vehiclecontrols;
    public GameObject gearNeutral;
    public GameObject gearDrive;
    public GameObject gearReverse;
    public GameObject controldialoge;
    public GameObject steercontrols;
    /// <summary>
    /// Cycles between 0 and 1 in GearPress and starts at the int default of 0, so the first press
    /// selects reverse.
    /// </summary>
    private int gearNo;
    public SoundManager sound;
    public GameObject pauseDialoge;
    public GameObject ObjectiveDialoge;

    private GameObject headLight;
    public GameObject HeadLightOnBtn;
    public GameObject HeadLightOffBtn;



    // Use this for initialization
    void Start () {
	
	}

    /// <summary>
    /// NextVehicle calls this again on each vehicle change, so the cached controller and light
    /// follow the new car. The object must have a direct child named HeadLight.
    /// </summary>
    public void setDefaultControls(GameObject obj)
    {
        vehiclecontrols = obj.GetComponent<CarUserControl>();
        headLight = obj.transform.FindChild("HeadLight").gameObject;       
    }   

    // Update is called once per frame
    void Update () {
        // Runs every frame, so a banner shown on the main menu stays hidden for the whole level.
        AdmobAd.Instance().HideBannerAd();
    }

    
    public void HeadLight(GameObject LightOn)
    {
        // Toggles the light itself; the button swap below only mirrors it, so the two stay in step
        // only if the scene starts them consistently.
        headLight.SetActive(!headLight.activeSelf);

        if (HeadLightOnBtn.activeSelf == true)
        {
            HeadLightOnBtn.SetActive(false);
            HeadLightOffBtn.SetActive(true);
        }
        else
        {
            HeadLightOnBtn.SetActive(true);
            HeadLightOffBtn.SetActive(false);
        }
    }
   

    public void GearPress()
    {
        sound.ButtonClickSound();

        // Worked example: gearNo 0 becomes 1 and shows the reverse icon, then 1 becomes 0 and
        // shows drive again; no other value is reachable.
        if (gearNo == 1)
        {      
            gearNo = 0;
        }
        else
        {            
            gearNo = gearNo+1;
        }

        if (gearNo == 0)
        {
            gearDrive.SetActive(true);
            gearReverse.SetActive(false);
        }
        else if (gearNo == 1)
        {
            gearDrive.SetActive(false);
            gearReverse.SetActive(true);
        }
    }

    public void ButtonReleased(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1, 1, 1);
    }

    public void RaceButtonPressed()
    {
       
        // ApplyRace takes 1 from this handler, -1 from reverse and 0 from any release or brake.
        vehiclecontrols.ApplyRace = 1;
        
    }

    public void RaceButtonReleased()
    {
      
        vehiclecontrols.ApplyRace = 0;
        
    }

    public void ReverseButtonPressed()
    {
        Debug.Log("reverse button clicked");
        vehiclecontrols.ApplyRace = -1;

    }

    public void ReverseButtonReleased()
    {
        Debug.Log("reverse button clicked");
        vehiclecontrols.ApplyRace = 0;
    }

    public void BreakButtonPressed()
    {
        // Clears the throttle while braking, so race and brake are never applied together from
        // these buttons.
        vehiclecontrols.ApplyRace = 0;
        vehiclecontrols.ApplyBreak = 1;
    }

    public void BreakButtonReleased()
    {
        vehiclecontrols.ApplyRace = 0;
        vehiclecontrols.ApplyBreak = 0;
    }

    public void NosButtonPressed()
    {
    }

    public void NosButtonReleased()
    {
    }

    public void LeftButtonPressed(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        // Steer is -1 for left and 1 for right. Releasing either button resets it to 0, even if
        // the other button is still held.
        vehiclecontrols.steer = -1;
    }

    public void LeftButtonReleased(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1, 1, 1);

        vehiclecontrols.steer = 0;
    }

    public void RightButtonPressed(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        vehiclecontrols.steer = 1;
    }

    public void RightButtonReleased(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1, 1, 1);

        vehiclecontrols.steer = 0;
    }

    public void CameraSwitchPressed(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    public void CameraSwitchReleased(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1, 1, 1);
    }

    public void PauseButtonClicked(GameObject obj)
    {

        ChartBoostAndroid.showInterstitial(null);

        sound.ButtonClickSound();
       obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f); 
        // Time.timeScale is global and persists across scene loads, which is why every exit from
        // the pause dialog sets it back to 1.
        Time.timeScale = 0;
        pauseDialoge.SetActive(true);
    }

    public void ResumeButtonClicked(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        sound.ButtonClickSound();
        Time.timeScale = 1; 
        pauseDialoge.SetActive(false);
    }
    public void RestartButtonClicked(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        sound.ButtonClickSound();
        Time.timeScale = 1;        
       // Reloads the scene at the current build index.
       Application.LoadLevel(Application.loadedLevel);
    }

    public void MainMenuClicked(GameObject obj)
    {
        ChartBoostAndroid.showInterstitial(null);
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f); 
        sound.ButtonClickSound();
        Time.timeScale = 1;
        Application.LoadLevel(0);
    }
    public void NextLevelButtonClicked(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        sound.ButtonClickSound();
        Time.timeScale = 1;
        // Reloads the current scene, the same as restart.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void objectiveok()
    {
        sound.ButtonClickSound();
        ObjectiveDialoge.SetActive(false);
        Time.timeScale = 1;
        // Lets TimeerScript begin its countdown, which stays stopped while this flag is false.
        Constants.starttime = true;
    }

   
}
