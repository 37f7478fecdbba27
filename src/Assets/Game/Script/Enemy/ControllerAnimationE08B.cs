/*
 * Chooses an EnemyE08B's sprite clip each frame. It plays Die, Attack or Frozen for the first of
 * those flags that is set, and otherwise falls back to Idle.
 */
using UnityEngine;

public class ControllerAnimationE08B : MonoBehaviour {

	public EnemyE08B Enemy;

	void Update () {
		// Attack is tested before Frozen, so an attacking enemy that is also frozen keeps the
		// Attack clip.
		if (!AnimationDie ())
			if (!AnimationAttack ())
				if (!AnimationFrozen ())
					AnimationIdle ();
	}

	bool AnimationDie () {
		if (Enemy.EnemyState.Die) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Die");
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

	bool AnimationAttack () {
		if (Enemy.EnemyState.Attack) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Attack");
			return true;
		}
		return false;
	}

	void AnimationIdle () {
		if (Enemy.EnemyState.Idle)
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Idle");
	}
}
