/*
 * Drives the enemy's sprite animation from its EnemyState flags each frame. Nothing happens while
 * Enemy is unassigned. Otherwise the checks run in order: Die, Die Burn, Idle Fly, Run Fast,
 * Frozen, Run Ready. The first one whose flag is set plays its clip and stops the chain. Idle runs
 * only as the last fallback.
 */
using UnityEngine;

public class ControllerAnimationE00 : MonoBehaviour
{
	public EnemyE00 Enemy;
	void Update()
	{
		if(Enemy != null)
		{
			if(!AnimationDie() && !AnimationDieBurn()  && !AnimationIdleFly() &&
			    !AnimationRunFast() && !AnimationFrozen() && !AnimationRunReady())
			{
				AnimationIdle();
			}
		}
	}

	bool AnimationDie()
	{
		if(Enemy.EnemyState.Die1 == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Die");
			return true;
		}
		return false;
	}

	bool AnimationDieBurn()
	{
		if(Enemy.EnemyState.DieBurn == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Die Burn");
			return true;
		}
		return false;
	}
	
	bool AnimationFrozen()
	{
		// Both the standing and the running frozen states share the single "Frozen" clip.
		if(Enemy.EnemyState.Frozen == true || Enemy.EnemyState.FrozenRun == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Frozen");
			return true;
		}
		return false;
	}
	
	bool AnimationRunFast()
	{
		if(Enemy.EnemyState.RunFast == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Run Fast");
			return true;
		}
		return false;
	}
	
	bool AnimationRunReady()
	{
		if(Enemy.EnemyState.RunReady == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Run Ready");
			return true;
		}
		return false;
	}

	bool AnimationIdleFly()
	{
		if(Enemy.EnemyState.IdleFly == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Idle Fly");
			return true;
		}
		return false;
	}
	
	void AnimationIdle()
	{
		// Die2 has no clip of its own; it shows the Idle clip, while Die1 shows "Die".
		if(Enemy.EnemyState.Idle == true || Enemy.EnemyState.Die2 == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Idle");
			
		}
	}
}
