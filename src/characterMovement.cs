/*
 * Walks a passenger toward the object tagged door and plays the walk animation. It moves a fixed
 * 0.06 units per frame, not scaled by deltaTime. A 1-unit ray points forward from 0.8 above its
 * position. When the ray hits the Player vehicle, the passenger disappears,
 * checkparking.passengerloadcount rises, the dollar animation plays and 1000 is added to the saved
 * cash.
 */
using UnityEngine;
using UnityEngine.UI;

public class characterMovement : MonoBehaviour {

    GameObject door;
    bool done;
    public GameObject dollar;
    public Text cashtext;
    Vector3 raypos;
    RaycastHit hit;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Looks up the door every frame. If several objects carry the tag, FindGameObjectWithTag
        // returns just one of them.
        door = GameObject.FindGameObjectWithTag("door");
        gameObject.GetComponent<Animation>().Play("Move_Walk225");
        transform.position = Vector3.MoveTowards(transform.position, door.transform.position, 0.06f);



        raypos = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
        Debug.DrawRay(raypos, transform.forward * 1);

        if (Physics.Raycast(raypos, transform.forward, out hit, 1))
        {
            Debug.Log("hit with : " + hit.collider.tag);
            if (hit.transform.tag == "Player")
            {
                // Deactivating the passenger stops its Update, so each passenger is counted and
                // paid only once.
                gameObject.SetActive(false);
                checkparking.passengerloadcount++;
                if (!dollar.GetComponent<Animation>().isPlaying)
                {
                    dollar.GetComponent<Animation>().Play();
                }
              
                // Writes to the same "cash" key that LevelManager shows at level start.
                PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 1000);
                cashtext.text = PlayerPrefs.GetInt("cash").ToString();
            }

        }

	}
}
