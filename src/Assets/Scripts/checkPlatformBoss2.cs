/*
 * Acts on the player while they stand in this trigger. When bo2platform.checkForce is set, it
 * applies force to the player's Controller each physics step. When bo2platform.b is 0, it
 * remembers the player, and Update then moves them by the gear's SpeedX every frame, carrying them
 * along with it.
 */
using UnityEngine;

public class checkPlatformBoss2 : MonoBehaviour {

	public Vector2 force;
	public BO2Platform bo2platform;
	public bool checkPlayer;
	public BO2Gear bo2gear;
	public Vector2 speedPlayer;
	GameObject Player;
	
	// Use this for initialization
	void Start () {
	
	}
	

	void Update () {
		
		
		
		speedPlayer = bo2gear.SpeedX;
		if(checkPlayer == true && Player!=null){
			// Player is never cleared on exit, but checkPlayer is, and it gates the carry.
			Player.transform.Translate(speedPlayer * Time.deltaTime);
		}
	}
	void OnTriggerStay2D(Collider2D collider){
		if (collider.tag == "Player" && bo2platform.checkForce == true) {
			collider.GetComponent<Controller>().SetVerticalForce(force.y);
			collider.GetComponent<Controller>().AddHorizontalForce(force.x);
			collider.GetComponent<MainCharacter>().SmoothMovement = true;
			checkPlayer = true;
		}
		if(collider.tag == "Player" && bo2platform.b == 0){
			Player = collider.gameObject;
			checkPlayer = true;
		}
	}
	void OnTriggerExit2D(Collider2D collider){
		// Requiring checkPlayer means SmoothMovement is reset only for a player this platform
		// previously affected.
		if(checkPlayer && collider.GetComponent<MainCharacter>() != null){
			collider.GetComponent<MainCharacter>().SmoothMovement = false;
			checkPlayer = false;
		}
	}
}
