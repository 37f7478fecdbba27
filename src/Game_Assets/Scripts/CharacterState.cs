/*
 * Holds settable flags and one climbing speed for what a character may do and is doing, and
 * nothing here keeps them consistent. Initialize sets CanMoveFreely, CanDash and CanShoot to true,
 * sets a subset of the activity flags to false, and sets LadderClimbingSpeed to 0.
 */
using UnityEngine;

public class CharacterState
{
	public bool CanJump { get; set; }
	public bool CanShoot { get; set; }
	public bool CanMoveFreely { get; set; }
	public bool CanDash { get; set; }
	public bool Dashing { get; set; }
	public bool Running { get; set; }
	public bool RunFast { get; set; }
	public bool Stop { get; set; }
	public bool Idle { get; set; }
	public bool Crouching { get; set; }
	public bool Sit { get; set; }
	public bool ClimpSlope { get; set; }
	public bool JumpUp { get; set; }
	public bool JumpDown { get; set; }
	public bool HoverUp { get; set; }
	public bool HoverDown { get; set; }
	public bool HoldTop { get; set; }
	public bool HoldBottom { get; set; }
	public bool ThrowBottom { get; set; }
	public bool WallClinging { get; set; }
	public bool Jetpacking { get; set; }
	public bool Diving { get; set; }
	public bool LadderColliding { get; set; }
	public bool LadderTopColliding { get; set; }
	public bool LadderClimbing { get; set; }
	public float LadderClimbingSpeed { get; set; }
	public bool TreeClimbing { get; set; }
	public bool Firing { get; set; }
	public bool MeleeAttacking { get; set; }
	public bool Frozen { get; set; }
	public bool Burn { get; set; }
	public bool IsDead { get; set; }
	public bool DieBoss { get; set; }

	/// <summary>
	/// Initialize does not touch CanJump, RunFast, Stop, Idle, Sit, ClimpSlope, the jump, hover,
	/// hold and throw flags, TreeClimbing, Frozen, Burn, IsDead or DieBoss. They keep their values,
	/// so a character stays IsDead after Initialize unless other code clears it.
	/// </summary>
	public void Initialize ()
	{
		CanMoveFreely = true;
		CanDash = true;
		CanShoot = true;
		Dashing = false;
		Running = false;
		Crouching = false;
		WallClinging = false;
		Jetpacking = false;
		Diving = false;
		LadderClimbing = false;
		LadderColliding = false;
		LadderTopColliding = false;
		LadderClimbingSpeed = 0f;
		Firing = false;
		MeleeAttacking = false;
	}
}
