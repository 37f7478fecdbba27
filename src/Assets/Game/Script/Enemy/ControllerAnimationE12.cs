/*
 * Plays the EnemyE12 sprite clip for its EnemyState each frame. It tries Die, Die Burn and Frozen
 * in that order, and falls back to Idle if none of them is set.
 */
using UnityEngine;

public class ControllerAnimationE12 : MonoBehaviour {

	public EnemyE12 Enemy;
	
	void Update () {
		// Die outranks Die Burn, so with both flags set the Die clip plays.
		if (!AnimationDie ())
			if (!AnimationDieBurn ())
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

	void AnimationIdle () {
		if (Enemy.EnemyState.Idle)
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Idle");
	}
}
