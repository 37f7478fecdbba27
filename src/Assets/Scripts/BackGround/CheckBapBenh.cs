/*
 * Trigger zone on one side of a BapBenh seesaw. While a Player, Enemy or Item stays inside, it
 * shifts the seesaw's x by z each physics step and pushes the body with Force.
 */
using UnityEngine;
public class CheckBapBenh : MonoBehaviour {
    public BapBenh bapBenh;
    public float Force;
    public float x;
    public float y;
    public float z;
    public bool checkPlayer;
    void Start () {
       
    }
	
	void Update () {
      
	}

    void OnTriggerStay2D(Collider2D collider)
    {
		if (collider.tag == "Player" || collider.tag == "Enemy" || collider.tag == "Item")
        {
			// Here x is the upper bound and y the lower bound for the seesaw value. For example,
			// with x 1, y 0.5 and z 0.01, the value climbs from 0.5 and stops moving once it
			// passes 1.
			if (bapBenh.x <= x & bapBenh.x >= y)
            {
				bapBenh.x = bapBenh.x + z;
            }
        }

		if (collider.tag == "Player")
        {
			collider.GetComponent<Controller>().AddHorizontalForce(Force);
			// The vertical push always points down, whatever the sign of Force.
			collider.GetComponent<Controller>().AddVerticalForce(-Mathf.Abs(Force));
			collider.GetComponent<MainCharacter>().SetSmoothMovement(true);
			// This records that smooth movement was switched on, so OnTriggerExit2D only turns it
			// off after this zone has turned it on.
			checkPlayer = true;
		}
		if (collider.tag == "Enemy")
        {
			collider.GetComponent<ControllerEnemy> ().AddHorizontalForce (Force);
		}
		if(collider.tag =="Item" && collider.GetComponent<Item>() != null)
		{
			// An item is pushed only when it is a GreenLolipop that also has a ControllerEnemy.
			if (collider.GetComponent<Item> ().CheckItem == "GreenLolipop"&&(collider.GetComponent<ControllerEnemy>() != null) ) {
				collider.GetComponent<ControllerEnemy> ().AddHorizontalForce (Force);

			}
		}

    }
    void OnTriggerExit2D(Collider2D collider)
    {
		if (checkPlayer) {
			if (collider.GetComponent<MainCharacter> () != null) {
				collider.GetComponent<MainCharacter> ().SetSmoothMovement (false);
				checkPlayer = false;
			}
		}
    }
}
