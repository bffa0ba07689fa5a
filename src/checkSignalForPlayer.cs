/*
 * Casts two forward rays each frame, of lengths distance and distance1. When either hits a
 * collider tagged sigstop, it logs the signal's state. It reads that state from the hit object's
 * parent: child 0 active first, then child 1, otherwise the third case. The flags detctSignal and
 * detctSignal1 make each ray report only once per approach. The script only logs and changes
 * nothing else.
 */
using UnityEngine;

public class checkSignalForPlayer : MonoBehaviour {

    RaycastHit hit;
    public float distance, distance1;
    bool detctSignal, detctSignal1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Physics.Raycast(transform.position, transform.forward, out hit,distance))
        {
            // The flag blocks repeat logs while the ray keeps hitting the same signal.
            if (hit.collider.tag == "sigstop" && !detctSignal)
            {
                detctSignal = true;
                Debug.Log("stop now"); if (hit.collider.gameObject.transform.parent.transform.GetChild(0).gameObject.activeSelf == true)
                {
                    Debug.Log("ruk jao");
                }
                else if (hit.collider.gameObject.transform.parent.transform.GetChild(1).gameObject.activeSelf == true)
                {
                    Debug.Log("ready to go");
                }
                else
                {
                    Debug.Log("gooooooooo");
                }
                
            }
        }
        else
        {
            Debug.Log("chalta reh");
            // Re-arms only when the ray hits nothing. A hit on another collider keeps the flag
            // set.
            detctSignal = false;
        }

        if (Physics.Raycast(transform.position, transform.forward, out hit, distance1))
        {
            if (hit.collider.tag == "sigstop" && !detctSignal1)
            {
                detctSignal1 = true;
                if (hit.collider.gameObject.transform.parent.transform.GetChild(0).gameObject.activeSelf == true)
                {
                    Debug.Log("gameover");
                }
                else if (hit.collider.gameObject.transform.parent.transform.GetChild(1).gameObject.activeSelf == true)
                {
                    Debug.Log("gameover not");
                }
                else
                {
                    Debug.Log("gameover not");
                }
            }
        }
        else
        {
            // The second flag resets only when the first ray is also clear. With distance larger
            // than distance1, the short ray re-arms only after the long ray has re-armed in an
            // earlier frame.
            if (!detctSignal)
            {
                Debug.Log("chalta reh");
                detctSignal1 = false;
            }
        }
	}
}
