/*
 * Each frame, this picks one tk2d sprite clip for an enemy from its EnemyState flags. It checks
 * the flags in a fixed priority order and plays only the clip of the first flag that is set. Each
 * helper returns true once it has played its clip, and that ends the chain in Update.
 */
using UnityEngine;

public class ControllerAnimationE16B : MonoBehaviour 
{
	public EnemyE16IdleBullet Enemy;
	
	#region UNITY CALLS
	void Update()
	{
		// The nested ifs form a priority chain. For example, with both DieBurn and Frozen set,
		// only "Die Burn" plays, because AnimationDieBurn returns true first. When no earlier flag
		// is set, AnimationDie is reached, and it plays nothing unless Die1 or Die2 is set.
		if (!AnimationDieBurn ())
		if (!AnimationIdle())
		if (!AnimationFly ())
		if (!AnimationWakeUp ())
		if (!AnimationFullWakeUp ())
		if (!AnimationSleep ())
		if (!AnimationSpin ())
		if (!AnimationAttack ())
		if (!AnimationIdleBullet ())
		if (!AnimationFrozen ())
		AnimationDie ();
	}
	#endregion
	
	#region ANIMATION METHODS
	private bool AnimationDieBurn()
	{
		if (Enemy.EnemyState.DieBurn) 
		{
			
			// The animator is looked up again on every call, on this object or any child. Play is
			// called every frame for as long as the flag stays set.
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Die Burn");
			return true;
		}
		return false;
	}
	
	private void AnimationDie()
	{
		// Both die flags map to the same clip. As the last step of the chain, this needs no return
		// value.
		if (Enemy.EnemyState.Die1 || Enemy.EnemyState.Die2) 
		{
			
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Die");
		}
	}
	
	private bool AnimationIdle()
	{
		if (Enemy.EnemyState.Idle)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Idle");	
			return true;
		}
		return false;
	}
	
	private bool AnimationFly()
	{
		if (Enemy.EnemyState.Fly) 
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Idle Fly");	
			return true;
		}
		return false;
	}
	private bool AnimationWakeUp()
	{
		if (Enemy.EnemyState.WakeUp)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Wake Up");	
			return true;
		}
		return false;
	}
	
	private bool AnimationFullWakeUp()
	{
		if (Enemy.EnemyState.FullWakeUp)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Full Wake Up");	
			return true;
		}
		return false;
	}
	
	private bool AnimationSleep()
	{
		if (Enemy.EnemyState.Sleep) {
			
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Sleep");
			return true;
		}
		return false;
	}
	
	private bool AnimationSpin()
	{
		if (Enemy.EnemyState.Spin) {
			
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Spin");
			return true;
		}
		return false;
	}
	
	private bool AnimationAttack()
	{
		if (Enemy.EnemyState.Attack) {
			
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Attack");
			return true;
		}
		return false;
	}
	
	private bool AnimationIdleBullet()
	{
		if (Enemy.EnemyState.IdleBullet) {
			
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Idle Bullet");
			return true;
		}
		return false;
	}
	
	private bool AnimationFrozen()
	{
		if (Enemy.EnemyState.Frozen) {
			
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Frozen");
			return true;
		}
		return false;
	}
	#endregion
}
