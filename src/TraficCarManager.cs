using UnityEngine;

/// <summary>
/// Empty for now. It does nothing at runtime.
/// </summary>
public class TraficCarManager : MonoBehaviour {
	
    void Start()
    {
       
    }

	// Update is called once per frame
	void Update () {
	
	}


}
