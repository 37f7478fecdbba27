/*
 * Picks the sprite clip of an EnemyE07B each frame from its EnemyState flags. The checks go Die,
 * Die Burn, Frozen, Throw, Throw Cancel, Throw Ready, then Idle, and the first set flag plays its
 * clip and ends the chain.
 */
using UnityEngine;

public class ControllerAnimationE07B : MonoBehaviour {
	
	public EnemyE07B Enemy;

	void Update () {
		// Because the chain stops at the first match, a frozen enemy that is also mid-throw shows
		// Frozen. Die1 overrides both.
		if (!AnimationDie ())
			if (!AnimationDieBurn ())
				if (!AnimationFrozen ())
					if (!AnimationThrow ())
						if (!AnimationThrowCancel ())
							if (!AnimationThrowReady ())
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

	void AnimationIdle () {
		// Die2 plays Idle here. When neither this flag nor Idle is set, no Play call happens and
		// the animator keeps its last clip.
		if (Enemy.EnemyState.Idle || Enemy.EnemyState.Die2)
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Idle");
	}
}
