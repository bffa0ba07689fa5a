/*
 * Plays interface and horn sounds through two sources. source1 plays clicks as one-shots, so quick
 * clicks overlap. source2 holds the horn clip, which HornSound starts and HornSoundoff stops.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public AudioSource source1, source2;

    public AudioClip buttonclick;
    public AudioClip HornSoundclip;
	// Use this for initialization
	void Start () {

         
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ButtonClickSound()
    {

       source1.PlayOneShot(buttonclick);
    }

    public void HornSound()
    {
        
        source2.clip = HornSoundclip;
        source2.Play();
    }

    public void HornSoundoff()
    {

        source2.clip = HornSoundclip;
        source2.Stop();
    }

}
