/*
 * Chooses the sprite clip of an EnemyE02IdleBullet every frame from its EnemyState flags. The
 * checks run as a short-circuit chain, and the first one whose flag is set plays its named clip on
 * the child tk2dSpriteAnimator.
 */
using UnityEngine;

public class ControllerAnimationE02Bullet : MonoBehaviour {

	public EnemyE02IdleBullet Enemy;

	void Update () {
		// The death checks come before Frozen, so an enemy with Die and Frozen both set shows Die.
		// Idle is only the fallback once the five flags above it are all clear.
		if (!AnimationDie ())
			if (!AnimationDieBurn ())	
				if (!AnimationIdleBullet ())
					if (!AnimationFrozen ())
						if (!AnimationFly ())
							AnimationIdle ();			
	}

	bool AnimationDie () {
		if (Enemy.EnemyState.Die) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Die");
			return true;
		}
		return false;
	}

	bool AnimationDieBurn () {
		if (Enemy.EnemyState.DieBurn) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Die Burn");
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

	bool AnimationIdleBullet () {
		if (Enemy.EnemyState.IdleBullet) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Idle Bullet");
			return true;
		}
		return false;
	}

	bool AnimationFly () {
		if (Enemy.EnemyState.Fly) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Idle Fly");
			return true;
		}
		return false;
	}

	void AnimationIdle () {
		// If Idle is false as well, no Play call is made this frame.
		if (Enemy.EnemyState.Idle)
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Idle");
	}
}
