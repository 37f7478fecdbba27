/*
 * Removes the item half a second after a collider tagged Boss enters its trigger.
 */
using UnityEngine;

public class ItemBoss : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag == "Boss") {
			Destroy(gameObject, 0.5f);				
		}
	}
}
