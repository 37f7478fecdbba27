/*
 * Drives an EnemyE06's sprite clip from its EnemyState flags every frame. Update plays the clip of
 * the first set flag, in the order Die Burn, Walk, Frozen, Blow, Dying, then Idle. Each check
 * returns true after calling Play, which ends the chain.
 */
using UnityEngine;

public class ControllerAnimationE06 : MonoBehaviour {

	public EnemyE06 Enemy;

	void Start () {
	
	}

	void Update () {
		// Dying is tested after Walk, Frozen and Blow. So with Walk and Dying both set, Walk
		// plays. Die Burn beats every other flag.
		if (!AnimationDieBurn ())
			if (!AnimationWalk ())
				if (!AnimationFrozen ())
					if (!AnimationBlow ())
						if (!AnimationDying ())
							AnimationIdle ();
	}

	bool AnimationDieBurn () {
		if (Enemy.EnemyState.DieBurn) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Die Burn");
			return true;
		}
		return false;
	}

	bool AnimationBlow () {
		if (Enemy.EnemyState.Blow) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Blow");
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

	bool AnimationFrozen () {
		if (Enemy.EnemyState.Frozen) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Frozen");
			return true;
		}
		return false;
	}

	bool AnimationDying () {
		if (Enemy.EnemyState.Dying) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Dying");
			return true;
		}
		return false;
	}

	void AnimationIdle () {
		// This is the fallback. When Idle is false too, no clip is requested.
		if (Enemy.EnemyState.Idle)
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Idle");
	}
}
