/*
 * Chooses the boss's sprite clip each frame from Enemy.EnemyState, and does nothing while Enemy is
 * unassigned. Most flags map to clips of other names: Pull plays Attack, Stun plays Dizzy,
 * PullReady plays Ready Attack, RunReady plays Ready Walk, Enlarge plays Turn Big, Miniature plays
 * Turn Small and RunFast plays Walk. Update tries them in the order listed in its condition, and
 * the first true flag plays its clip and ends the chain. Idle sits inside the chain, so a set Idle
 * flag hides Ready Attack, Ready Walk, Shock, Turn Big, Turn Small and Walk.
 */
using UnityEngine;

public class ControllerAnimationBossB05 : MonoBehaviour
{
	public EnemyBossB05 Enemy;

	void Update()
	{
		if (Enemy != null) {
			if (!AnimationAttack () && 
            !AnimationDizzy () && 
            !AnimationDizzySmall () &&
				!AnimationIdle() && 
			    !AnimationIdleSmall() && 
            !AnimationReadyAttack() &&
				!AnimationReadyWalk () && 
            !AnimationShock () && 
            !AnimationTurnBig () &&
			    !AnimationTurnSmall () && 
            !AnimationWalk()) {
				// The fallback here is the death check rather than Idle; it runs only when every
				// other flag is false.
				AnimationDie ();
			}
		}
	}

	void AnimationDie()
	{
		if(Enemy.EnemyState.Die == true)
		{
			// The Die flag plays the "Hit" clip; there is no separate death clip.
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Hit");
		}
	}
	
	bool AnimationAttack()
	{
		if(Enemy.EnemyState.Pull == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Attack");
			return true;
		}
		return false;
	}
	
	bool AnimationDizzy()
	{
		if(Enemy.EnemyState.Stun == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Dizzy");
			return true;
		}
		return false;
	}
	
	bool AnimationDizzySmall()
	{
		if(Enemy.EnemyState.StunSmall == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Dizzy Small");
			return true;
		}
		return false;
	}
	
	bool AnimationIdle()
	{
		if(Enemy.EnemyState.Idle == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Idle");
			return true;
		}
		return false;
	}

	bool AnimationIdleSmall()
	{
		if(Enemy.EnemyState.IdleSmall == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Idle Small");
			return true;
		}
		return false;
	}

	bool AnimationReadyAttack()
	{
		if(Enemy.EnemyState.PullReady == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Ready Attack");
			return true;
		}
		return false;
	}
	
	bool AnimationReadyWalk()
	{
		if(Enemy.EnemyState.RunReady == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Ready Walk");
			return true;
		}
		return false;
	}

	bool AnimationShock()
	{
		if(Enemy.EnemyState.Shock == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Shock");
			return true;
		}
		return false;
	}
	
	bool AnimationTurnBig()
	{
		if(Enemy.EnemyState.Enlarge == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Turn Big");
			return true;
		}
		return false;
	}

	bool AnimationTurnSmall()
	{
		if(Enemy.EnemyState.Miniature == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Turn Small");
			return true;
		}
		return false;
	}
	
	bool AnimationWalk()
	{
		if(Enemy.EnemyState.RunFast == true)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Walk");
			return true;
		}
		return false;
	}
}
