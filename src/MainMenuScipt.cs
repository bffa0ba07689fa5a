/*
 * Runs the main menu. At start it loads and shows a centered smart banner, which GameControl later
 * hides during play. Its buttons shrink to 0.8 scale on press, and buttonUnPress restores them.
 * The handlers play a click and then load scene index 1 or open a store page.
 */
using UnityEngine;

public class MainMenuScipt : MonoBehaviour {
    	
    public SoundManager sound;
	
	//SplashScreen
	public GameObject splash_screen;
    private static bool is_splash_screen = true;
    // Use this for initialization
    void Start()
    {
        AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SMART_BANNER, AdmobAd.AdLayout.CENTER);
        AdmobAd.Instance().ShowBannerAd();
    }
	
	
	// Update is called once per frame
	void Update () {
		
	}
    void Awake()
    {
       
    }

	void showSplashScreen()
	{
        splash_screen.SetActive(false);
	}
    
   
    public void buttonUnPress(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1, 1, 1);
    }

    public void PlayClicked(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        sound.ButtonClickSound();        
        // Loads by build index, so this depends on the scene order in the build settings.
        Application.LoadLevel(1);
    }

    public void MoreApps(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        sound.ButtonClickSound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
        

    }

    public void feedBack(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        sound.ButtonClickSound();
        Application.OpenURL("market://details?id=com.example.sampleapp");
    }
}
