/*
 * Drives one conveyor segment's animation. The piece name picks the left, middle or right clip
 * set, and the sign of Force picks the turn direction. Update, drawing and animation are all
 * switched off while the segment is off-screen.
 */
using UnityEngine;

public class Transfer : MonoBehaviour {
	public string nameTransfer;
	private tk2dSpriteAnimator animator;
	public float Force;
	void Start () {
		animator = GetComponent<tk2dSpriteAnimator>();
	}
	
	void Update () {
			if(nameTransfer == "TransferL")
			{
				// A Force of exactly zero counts as turning right.
				if(Force >= 0)
				{
					animator.Play("TransferLTurnRight");
				}
				else
				{
					animator.Play("TransferLTurnLeft");
				}
			}

			if(nameTransfer == "TransferM")
			{
				if(Force >= 0)
				{
					animator.Play("TransferMTurnRight");
				}
				else
				{
					animator.Play("TransferMTurnLeft");
				}
			}

			if(nameTransfer == "TransferR")
			{
				if(Force >= 0)
				{
					animator.Play("TransferRTurnRight");
				}
				else
				{
					animator.Play("TransferRTurnLeft");
				}
			}		
	}

	/// <summary>
	/// Visibility callbacks switch per-frame animation replay on and off with the sprite.
	/// </summary>
	public void OnBecameVisible()
	{
		enabled = true;
		GetComponent<tk2dSpriteAnimator>().enabled = true;
		GetComponent<tk2dSprite>().enabled = true;
	}

	public void OnBecameInvisible()
	{
		enabled = false;
		GetComponent<tk2dSpriteAnimator>().enabled = false;
		GetComponent<tk2dSprite>().enabled = false;
	}
}
