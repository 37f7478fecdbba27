/*
 * Maps the boss's EnemyState flags to tk2d sprite clips once per frame. Update checks them in
 * priority order: Die, Attack, Cover Down, Cover Idle, Cover Up, Frozen. The first true flag plays
 * its clip and short-circuits the rest. Idle is tried only when all of these are false, and it
 * plays only if the Idle flag itself is set.
 */
using UnityEngine;

public class ControllerAnimationB04 : MonoBehaviour
{
	public EnemyBossB04 Enemy;
	bool isPlaying;

	void Update()
	{
		if (!AnimationDie () && !AnimationAttack  () &&
		    !AnimationCoverDown() && !AnimationCoverIdle() &&
		    !AnimationCoverUp() && !AnimationFrozen()) {
			AnimationIdle();
		}
	}
	
	bool AnimationDie()
	{
		if(Enemy.EnemyState.Die == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator> ().Play("Die");
			return true;
		}
		return false;
	}
	
	bool AnimationFrozen()
	{
		if(Enemy.EnemyState.Frozen == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Frozen");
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
	
	bool AnimationCoverDown()
	{
		if(Enemy.EnemyState.CoverDown == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Cover Down");
			return true;
		}
		return false;
	}
	
	bool AnimationCoverIdle()
	{
		if(Enemy.EnemyState.CoverIdle == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Cover Idle");
			return true;
		}
		return false;
	}
	
	bool AnimationCoverUp()
	{
		if(Enemy.EnemyState.CoverUp == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Cover Up");
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// With every flag false, nothing is played and the animator keeps its last clip.
	/// </summary>
	void AnimationIdle()
	{
		if(Enemy.EnemyState.Idle == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Idle");

		}
	}
}
