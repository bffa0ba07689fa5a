/*
 * Keeps the static flag StopAtSignal, which every instance shares. CheckSig sets the flag when the
 * given signal's first child is active. It then checks every 0.5 seconds and clears the flag once
 * that child goes inactive. Start also clears it, because static values persist across scene
 * loads.
 */
using UnityEngine;
using System.Collections;

public class checkSignals : MonoBehaviour
{
    public static bool StopAtSignal = false;

    
    float speed;
    void Start()
    {
        StopAtSignal = false;

        // Requires a NavMeshAgent on the same object.
        speed = GetComponent<NavMeshAgent>().speed;
    }

    // Update is called once per frame
    void Update()
    {



    }
    IEnumerator CheckSignalPosition(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        if (obj.transform.GetChild(0).gameObject.activeSelf == false)
        {
            StopAtSignal = false;
            StopAllCoroutines();
        }
        else
        {
            // Keeps polling by starting the next check, one every half second, until the first
            // child turns off.
            StartCoroutine(CheckSignalPosition(obj));
        }
    }
    public void  CheckSig(GameObject obj)
    {    

        if (obj.transform.GetChild(0).gameObject.activeSelf == true)
        {
            StopAtSignal = true;
          
            StartCoroutine(CheckSignalPosition(obj));
        }

    }
}
