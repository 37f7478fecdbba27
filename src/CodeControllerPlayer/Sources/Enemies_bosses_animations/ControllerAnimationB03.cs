/*
 * Picks the sprite clip for the boss each frame from Enemy.EnemyState. Update tries Die, Attack,
 * Attack Idle, Hit Close, Hit Down, Hit Idle and Hit Open in that order. The first method whose
 * flag is set plays its clip and returns true, which ends the && chain. Idle is tried only after
 * every other check has returned false. The animator is looked up in the children on each call.
 */
using UnityEngine;

public class ControllerAnimationB03 : MonoBehaviour
{
	public EnemyBossB03 Enemy;
	bool isPlaying;

	void Update()
	{
		if (!AnimationDie () && !AnimationAttack  () && 
			!AnimationAttackIdle() && !AnimationHitClose() && 
			!AnimationHitDown() && !AnimationHitIdle() && !AnimationHitOpen()) {
			AnimationIdle();
		}
	}
	bool AnimationDie()
	{
		if(Enemy.EnemyState.Die == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Die");
			return true;
		}
		return false;
	}
	bool AnimationAttack()
	{
		if(Enemy.EnemyState.Attack == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Attack");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Any of the four AttackIdle flags selects the same single "Attack Idle" clip, so the clip
	/// does not show which of them is set.
	/// </summary>
	bool AnimationAttackIdle()
	{
		if(Enemy.EnemyState.AttackIdle1 == true || Enemy.EnemyState.AttackIdle2 == true ||
			Enemy.EnemyState.AttackIdle3 == true || Enemy.EnemyState.AttackIdle4 == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Attack Idle");
			return true;
		}
		return false;
	}
	
	bool AnimationHitClose()
	{
		if(Enemy.EnemyState.HitClose == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Hit Close");
			return true;
		}
		return false;
	}
	
	bool AnimationHitDown()
	{
		if(Enemy.EnemyState.HitDown == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Hit Down");
			return true;
		}
		return false;
	}

	bool AnimationHitIdle()
	{
		if(Enemy.EnemyState.HitIdle == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Hit Idle");
			return true;
		}
		return false;
	}
	
	bool AnimationHitOpen()
	{
		if(Enemy.EnemyState.HitOpen == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Hit Open");
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// This is the fallback and has no return value. When its Idle flag is also false, nothing is
	/// played this frame and the previous clip keeps running.
	/// </summary>
	void AnimationIdle()
	{
		if(Enemy.EnemyState.Idle == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Idle");
			
		}
	}
}
