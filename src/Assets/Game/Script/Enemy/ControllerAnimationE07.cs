/*
 * Keeps an EnemyE07's sprite clip matched to its EnemyState flags every frame. Update runs a chain
 * of checks, and the first one whose flag is set plays its clip by name on the child
 * tk2dSpriteAnimator and returns true, so nothing after it runs. Idle, which also covers Die2, is
 * used only when every earlier flag is clear.
 */
using UnityEngine;

public class ControllerAnimationE07 : MonoBehaviour {

	public EnemyE07 Enemy;

	void Update () {
		// Priority runs top to bottom. With Walk and WalkDigging both set, Walk plays because it
		// comes first. With Throw and ThrowReady both set, Throw plays. Death and dig states all
		// come before Frozen.
		if (!AnimationDie ())
			if (!AnimationDieBurn ())
				if (!AnimationDigDown ())
					if (!AnimationDigUp ())
						if (!AnimationFrozen ())
							if (!AnimationThrow ())
								if (!AnimationThrowCancel ())
									if (!AnimationThrowReady ())
										if (!AnimationWalk ())
											if (!AnimationWalkDigging ())											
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
		if (Enemy.EnemyState.Die1) {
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

	bool AnimationThrowCancel () {
		if (Enemy.EnemyState.ThrowCancel) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Throw Cancel");
			return true;
		}
		return false;
	}

	bool AnimationThrowReady () {
		if (Enemy.EnemyState.ThrowReady) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Throw Ready");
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

	bool AnimationWalkDigging () {
		if (Enemy.EnemyState.WalkDigging) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Walk Digging");
			return true;
		}
		return false;
	}

	void AnimationIdle () {
		// Die2 reuses the Idle clip rather than Die. If neither flag is set, the current clip is
		// left playing.
		if (Enemy.EnemyState.Idle || Enemy.EnemyState.Die2)
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Idle");
	}
}
