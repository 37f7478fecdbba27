/*
 * A ladder trigger that marks the main character as touching a ladder, keeps them lined up on it
 * while climbing, and ends the climb once their bottom rises above the top. Each handler acts only
 * when the collider has both MainCharacter and Controller. The top is the ladderPlatform's y when
 * one is set, and otherwise the top of this object's BoxCollider2D.
 */
using UnityEngine;

public class Ladder : MonoBehaviour {
	public GameObject ladderPlatform;
	public string Name;

	
	protected virtual void OnTriggerEnter2D(Collider2D collider)
	{
		MainCharacter mc = collider.GetComponent<MainCharacter>();
		if(mc == null){
			return;
		}

		Controller controller = collider.GetComponent<Controller>();
		if(controller == null){
			return;
		}

		mc.BehaviorState.LadderColliding = true;
	}
	
	protected virtual void OnTriggerStay2D(Collider2D collider)
	{
		MainCharacter mc = collider.GetComponent<MainCharacter>();
		if(mc == null){
			return;
		}
		
		Controller controller = collider.GetComponent<Controller>();
		if(controller == null){
			return;
		}

		mc.BehaviorState.LadderColliding = true;

		if(mc.BehaviorState.LadderClimbing)
		{

			// Next to a tree or pole, the character is placed 0.4 units from the ladder's x on the
			// side it faces, with a positive x scale meaning the right side. Otherwise it snaps to
			// the ladder's x, unless it is on a ladder net.
			if (mc.TreeColliding  ||mc.PoleColliding  ||mc.TreeTransferColliding) {
				if(mc.transform.localScale.x > 0){
					controller.transform.position = new Vector2(transform.position.x+0.4f, controller.transform.position.y);
				}else{
					controller.transform.position = new Vector2(transform.position.x-0.4f, controller.transform.position.y);		
				}
			}else{
				if(!mc.LadderNetColliding)
					controller.transform.position = new Vector2(transform.position.x, controller.transform.position.y);
			}
		}

		if(ladderPlatform != null){
			// If the player reached the top of the ladder, we stop the climbing
			if(ladderPlatform.transform.position.y < controller.BottomPosition.y)
			{
					
				mc.BehaviorState.LadderClimbing = false;
				mc.BehaviorState.CanMoveFreely = true;
				mc.BehaviorState.LadderClimbingSpeed = 0f;
				// Ending the climb frees movement, zeroes climbing speed and turns collisions back
				// on; the else branch repeats the same reset.
				controller.CollisionsOn();
			}
		}else{
			if(gameObject.GetComponent<BoxCollider2D>().bounds.max.y < controller.BottomPosition.y)
			{
				mc.BehaviorState.LadderClimbing = false;
				mc.BehaviorState.CanMoveFreely = true;
				mc.BehaviorState.LadderClimbingSpeed = 0f;
				controller.CollisionsOn();
			}
		}
	}
	

	
	
	// Called when exiting the ladder, we reset everything to normal
	protected virtual void OnTriggerExit2D(Collider2D collider)
	{
		MainCharacter mc = collider.GetComponent<MainCharacter>();
		if(mc == null){
			return;
		}
		
		Controller controller = collider.GetComponent<Controller>();
		if(controller == null){
			return;
		}


		// Leaving clears both ladder flags and frees movement, but leaves LadderClimbingSpeed and
		// collisions as they were.
		mc.BehaviorState.LadderColliding = false;
		mc.BehaviorState.LadderClimbing = false;
		mc.BehaviorState.CanMoveFreely = true;
		

	}
}
