/*
 * Keeps an EnemyE01's sprite clip in step with its EnemyState flags. Every frame, Update tries a
 * chain of state checks in a fixed priority order and plays the clip of the first flag that is
 * set. Each check returns true once it has started its clip, and that stops the chain, so at most
 * one clip is requested per frame. A tk2dSpriteAnimator must be on this object or one of its
 * children, because every check looks it up again by that search.
 */
using UnityEngine;

public class ControllerAnimationE01 : MonoBehaviour {

	public EnemyE01 Enemy;

	void Update () {
		// With no Enemy assigned the whole chain is skipped, and the animator keeps whatever clip
		// it already had.
		if (Enemy != null) {
			// The order is the priority. For example, with Die1 and Frozen both set, Die plays
			// because it is tested first and returns true before Frozen is reached.
			if (!AnimationDie ())
				if (!AnimationDieBurn ())
					if (!AnimationFullWakeUp ())
						if (!AnimationIdleBullet ())
							if (!AnimationFrozen ())
								if (!AnimationFly ())
									if (!AnimationSleep ())
										if (!AnimationSpin ())
											if (!AnimationakeUp ())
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

	bool AnimationFullWakeUp () {
		if (Enemy.EnemyState.FullWakeUp) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Full Wake Up");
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

	bool AnimationSleep () {
		if (Enemy.EnemyState.Sleep) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Sleep");
			return true;
		}
		return false;
	}

	bool AnimationSpin () {
		if (Enemy.EnemyState.Spin) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Spin");
			return true;
		}
		return false;
	}

	bool AnimationakeUp () {
		if (Enemy.EnemyState.WakeUp) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Wake Up");
			return true;
		}
		return false;
	}

	void AnimationIdle () {
		// This is the last step, so it returns nothing. Die2 shows the plain Idle clip here, not
		// Die. If neither flag is set, no clip is requested this frame.
		if (Enemy.EnemyState.Idle || Enemy.EnemyState.Die2)
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Idle");
	}		

}
