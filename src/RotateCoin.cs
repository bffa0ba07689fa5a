using UnityEngine;

public class RotateCoin : MonoBehaviour
{
    
    public float rotationvalue;
   
    
    
	// Use this for initialization
	void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Multiplying by Time.timeScale stops the spin while the game is paused with timeScale 0,
        // and scales it per frame rather than per second.
        transform.Rotate(new Vector3(0, 0, rotationvalue * Time.timeScale));
    }
}
