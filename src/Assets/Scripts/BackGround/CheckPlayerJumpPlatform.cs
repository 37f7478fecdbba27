/*
 * Trigger that calls jumpPlatform.Jump() each time a Player, Enemy or Item enters it.
 */
using UnityEngine;

public class CheckPlayerJumpPlatform : MonoBehaviour {

	public JumpPlatform jumpPlatform;
	// Use this for initialization
	void Start () {
		
	}
	
	void Update () {
		
	}
    void OnTriggerEnter2D (Collider2D collider)
    {
		
		if (collider.tag == "Player" || collider.tag == "Enemy" || collider.tag == "Item") {
			jumpPlatform.Jump();
			
		}

    }
}
