/*
 * Runs the level-selection screen. It covers levels beyond the saved unlock count with lock
 * overlays. When a level is picked, it saves the level number and fills a loading bar before
 * loading the next scene index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour
{

    public GameObject levelsLock;
    public SoundManager sound;
    public GameObject lockDialog;
    public GameObject loading;
    public Image loadingbar;

    // Use this for initialization
    void Start()
    {
       ChartBoostAndroid.showInterstitial(null);       
       SetLock();
    }
   

    private void SetLock()
    {

        //unlock level no 1
        if (!PlayerPrefs.HasKey("unlocklevelno"))
        {
            // First run: only level index 0 counts as unlocked.
            PlayerPrefs.SetInt("unlocklevelno", 1);
        }


        // Activates the lock overlays from the unlock count upward. Example: unlocklevelno 3
        // covers children 3 and above, and leaves 0 to 2 as the scene set them.
        for (int a = PlayerPrefs.GetInt("unlocklevelno"); a < levelsLock.transform.childCount; a++)
        {
            levelsLock.transform.GetChild(a).gameObject.SetActive(true);
        }

    }   

    public void LevelSelect(int levelnum)
    {
        sound.ButtonClickSound();
        // LevelManager reads this key in the loaded scene to pick the passenger count.
        PlayerPrefs.SetInt("levelno", levelnum);

        loading.SetActive(true);
        StartCoroutine(loadlevel());
        
    }

    public void LockClicked()
    {        
        sound.ButtonClickSound();
       
    }

    public void LockDialogeOkBtn(GameObject obj)
    {
        sound.ButtonClickSound();
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        lockDialog.SetActive(false);
    }

    #region RightSideButtons
    public void Start(GameObject obj)
    {
        sound.ButtonClickSound();
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);      
    }
    /// <summary>
    /// Each run waits 0.02 seconds, adds 0.01 and starts the next run, so filling takes about 100
    /// steps, roughly 2 seconds. The exact comparison with 1 can end because Image clamps
    /// fillAmount to 1.
    /// </summary>
    IEnumerator loadlevel()
    {
        yield return new WaitForSeconds(0.02f);

        if (loadingbar.fillAmount != 1)
        {
            loadingbar.fillAmount += 0.01f;
            StartCoroutine(loadlevel());
        }
        else
        {
            StopAllCoroutines();
            Application.LoadLevel(Application.loadedLevel + 1);
        }

    }
   

   public void BackClicked(GameObject obj)
   {
       sound.ButtonClickSound();
       obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
       // Returns to the scene one build index earlier.
       Application.LoadLevel(Application.loadedLevel-1);
       
   }
   public void ButtonReleased(GameObject obj)
   {
       obj.transform.localScale = new Vector3(1, 1, 1);
   }
   #endregion
}
