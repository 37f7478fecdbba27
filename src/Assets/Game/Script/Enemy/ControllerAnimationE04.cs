/*
 * Plays the sprite clip that matches an EnemyE04's EnemyState each frame. It tries Die, Die Burn,
 * Idle Fly and Frozen in that order before falling back to Idle, and the first set flag stops the
 * chain.
 */
using UnityEngine;

public class ControllerAnimationE04 : MonoBehaviour {
	
	public EnemyE04 Enemy;

	void Update () {
		// An unassigned Enemy skips all of the checks.
		if (Enemy != null) {
			if (!AnimationDie ())
				if (!AnimationDieBurn ())
					if (!AnimationFly ())
						if (!AnimationFrozen ())
							AnimationIdle ();

		}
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

	bool AnimationFly () {
		if (Enemy.EnemyState.Fly) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Idle Fly");
			return true;
		}
		return false;
	}

	void AnimationIdle () {
		// Die2 shares the Idle clip. With neither flag set, nothing plays.
		if (Enemy.EnemyState.Idle || Enemy.EnemyState.Die2)
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Idle");
	}
}
