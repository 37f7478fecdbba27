/*
 * Plays the EnemyE14 sprite clip for its EnemyState each frame. Update stops at the first of Die1,
 * DieBurn, Attack and Frozen that is set, and otherwise falls back to Idle.
 */
using UnityEngine;

public class ControllerAnimationE14 : MonoBehaviour {

	public EnemyE14 Enemy;

	void Update () {
		// Die1 beats DieBurn, so both flags together show the plain Die clip.
		if (!AnimationDie ())
			if (!AnimationDieBurn ())
				if (!AnimationAttack ())
					if (!AnimationFrozen ())
						AnimationIdle ();
	}
	
	bool AnimationDie () {
		if (Enemy.EnemyState.Die1) {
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

	bool AnimationAttack () {
		if (Enemy.EnemyState.Attack) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Attack");
			return true;
		}
		return false;
	}

	void AnimationIdle () {
		// Die2 reuses Idle. With neither flag set, the animator is left alone.
		if (Enemy.EnemyState.Idle || Enemy.EnemyState.Die2)
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Idle");
	}
}
