/*
 * Blinks the first three children in a loop, hiding one child at a time for 0.5 seconds each. The
 * order is child 0, then 1, then 2, then 1 again, so the highlight runs forward and steps back.
 * The object needs at least three children.
 */
using UnityEngine;
using System.Collections;

public class ParkingAnimScript : MonoBehaviour {

	// Use this for initialization
    void Start()
    {
        StartCoroutine(animate());
    }
	// Update is called once per frame
	void Update () {
	
	}

   private IEnumerator animate()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(true);
        transform.GetChild(2).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(true);
        transform.GetChild(2).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);       
        // Each two-second cycle starts the next one as it ends, so only one chain runs per object.
        StartCoroutine(animate());

    }
}
