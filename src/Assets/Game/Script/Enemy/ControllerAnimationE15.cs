/*
 * Keeps an EnemyE15's sprite clip matched to its EnemyState flags every frame. The checks run in
 * the order Die, Die Burn, Dig Down, Dig Up, Frozen, Throw, Walk, then Idle. The first check whose
 * flag is set plays its clip by name on the child tk2dSpriteAnimator and returns true, so no later
 * check runs that frame.
 */
using UnityEngine;

public class ControllerAnimationE15 : MonoBehaviour {
		
	public EnemyE15 Enemy;
	
	void Update () {
		// The dig states come before Frozen, so an enemy with DigUp and Frozen both set shows Dig
		// Up. Walk only plays when the enemy is not throwing.
		if (!AnimationDie ())
			if (!AnimationDieBurn ())
				if (!AnimationDigDown ())
					if (!AnimationDigUp ())
						if (!AnimationFrozen ())
							if (!AnimationThrow ())
								if (!AnimationWalk ())
									AnimationIdle ();				
	}

	bool AnimationDieBurn () {
		if (Enemy.EnemyState.DieBurn) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Die Burn");
			return true;
		}
		return false;
	}

	bool AnimationDie () {
		// Die1 and Die2 both play the Die clip, so neither death flag can fall through to Idle.
		if (Enemy.EnemyState.Die1 || Enemy.EnemyState.Die2) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Die");
			return true;
		}
		return false;
	}

	bool AnimationDigDown () {
		if (Enemy.EnemyState.DigDown) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Dig Down");
			return true;
		}
		return false;
	}

	bool AnimationDigUp () {
		if (Enemy.EnemyState.DigUp) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Dig Up");
			return true;
		}
		return false;
	}

	bool AnimationFrozen () {
		if (Enemy.EnemyState.Frozen) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Frozen");
			return true;
		}
		return false;
	}

	bool AnimationThrow () {
		if (Enemy.EnemyState.Throw) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Throw");
			return true;
		}
		return false;
	}

	bool AnimationWalk () {
		if (Enemy.EnemyState.Walk) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Walk");
			return true;
		}
		return false;
	}

	void AnimationIdle () {
		// This is the final fallback. When Idle is also false, nothing is played.
		if (Enemy.EnemyState.Idle)
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Idle");
	}
}
