using UnityEngine;

public class PassengerDropMovement : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


        // Needs LevelManager.lastparking to be set and to have a third child as the walk target.
        // It moves 0.06 units per frame, so speed depends on frame rate.
        gameObject.transform.LookAt(LevelManager.lastparking.transform.GetChild(2).transform.position);
        GetComponent<Animation>().Play("Move_Walk225");
        transform.position = Vector3.MoveTowards(transform.position, LevelManager.lastparking.transform.GetChild(2).transform.position, 0.06f);

    }
}
