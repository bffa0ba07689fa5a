using UnityEngine;

/// <summary>
/// Spins the object about its local X axis every frame.
/// </summary>
public class rotateTyres : MonoBehaviour {

	public float speed = 50;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Degrees per frame, so the spin rate depends on frame rate.
		transform.Rotate(speed,0,0);
	
	}
}
