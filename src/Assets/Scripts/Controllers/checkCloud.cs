/*
 * Sets the linked cloud's start flag when the player enters this trigger while falling.
 */
using UnityEngine;

public class checkCloud : MonoBehaviour {
	public Cloud cloud;
	void Start () {
		
	}
	
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.tag == "Player" && collider.gameObject.GetComponent<MainCharacter>()._controller.State.IsFalling )
		{
			cloud.start = true;
		}
	}
}
