/*
 * Selects the EnemyE16 sprite clip from its EnemyState flags every frame. Update runs its checks
 * as a chain and stops at the first one whose flag is set, after that check has called Play with
 * the matching clip name on the child tk2dSpriteAnimator. Die Burn is tested first and Die last,
 * so the plain Die clip appears only when every other flag is clear.
 */
using UnityEngine;

public class ControllerAnimationE16 : MonoBehaviour {

	public EnemyE16 Enemy;

	void Update () {
		// With Idle and Die1 both set, Idle plays because it is tested second. Attack comes after
		// the sleep, wake and spin states, so Spin outranks Attack when both are set.
		if (!AnimationDieBurn ())
			if (!AnimationIdle ())
				if (!AnimationFly ())
					if (!AnimationWakeUp ())
						if (!AnimationFullWakeUp ())
							if (!AnimationSleep ())
								if (!AnimationSpin ())
									if (!AnimationAttack ())
										if (!AnimationIdleBullet ())
											if (!AnimationFrozen ())
												AnimationDie ();
	}

	/// <summary>
	/// Closes the chain, so it needs no return value. Either death flag plays Die. If both are
	/// clear, no clip is requested and the previous clip continues.
	/// </summary>
	void AnimationDie () {
		if (Enemy.EnemyState.Die1 || Enemy.EnemyState.Die2)
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Die");
	}

	bool AnimationDieBurn () {
		if (Enemy.EnemyState.DieBurn) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Die Burn");
			return true;
		}
		return false;
	}

	bool AnimationIdle () {
		if (Enemy.EnemyState.Idle) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Idle");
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

	bool AnimationWakeUp () {
		if (Enemy.EnemyState.WakeUp) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Wake Up");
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

	bool AnimationAttack () {
		if (Enemy.EnemyState.Attack) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Attack");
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

	bool AnimationFrozen () {
		if (Enemy.EnemyState.Frozen) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Frozen");
			return true;
		}
		return false;
	}

}
