using UnityEngine;
using System.Collections;

/// <summary>
/// The end of a level: the level complete and level failed dialogs, and unlocking the next level.
/// </summary>
public class GameCompleteScript : MonoBehaviour {

    public GameObject levelCompleteDialoge;
    public GameObject levelFailDialoge;

    /// <summary>
    /// Next Level reloads the gameplay scene, which plays the "levelno" set here. The level select
    /// opens every level below "unlocklevelno".
    /// </summary>
    public void LevelComplete()
    {
        Constants.starttime = false;
        levelCompleteDialoge.SetActive(true);
        Time.timeScale = 0;
        int nextlevel = Mathf.Min(PlayerPrefs.GetInt("levelno") + 1, 15);
        PlayerPrefs.SetInt("levelno", nextlevel);
        if (PlayerPrefs.GetInt("unlocklevelno") < nextlevel)
        {
            PlayerPrefs.SetInt("unlocklevelno", nextlevel);
        }
    }

    public void LevelFail()
    {
        Constants.starttime = false;
        levelFailDialoge.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// TimeerScript starts this once when time is up.
    /// </summary>
    public IEnumerator gameFail()
    {
        yield return new WaitForSeconds(1f);
        LevelFail();
    }
}
