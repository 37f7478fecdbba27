/*
 * Spawns one item one unit above this object the first time a Player-tagged collider touches it.
 * Item[0] is spawned when the player's status is 0 and Item[1] when it is above 0. A negative
 * status spawns nothing and leaves check false, so a later touch can still spawn.
 */
using UnityEngine;

public class CheckBrickItem : MonoBehaviour {

    public GameObject[] Item;
    private int status;
    private Vector3 startPos;
    private bool check;
	// Use this for initialization
	void Start () {
        startPos = transform.position;
    }
	
	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter2D(Collider2D collider)
    {  
        if (collider.tag == "Player" && !check)
        {
            GameObject playerTouch = collider.gameObject;
            status = playerTouch.GetComponent<MainCharacter>().status;
            Vector3 startPosition = new Vector3(startPos.x, startPos.y + 1.0f, startPos.z);
            if (status == 0)
            {
                Instantiate(Item[0], startPosition, Quaternion.identity);
                check = true;
            }
            else if (status > 0)
            {
                Instantiate(Item[1], startPosition, Quaternion.identity);
                check = true;
            }
                
        }
    }
}
