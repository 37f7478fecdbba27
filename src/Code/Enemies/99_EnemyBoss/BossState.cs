/*
 * Holds the boss's phase flags, which EnemyBossB01 reads and writes each frame to step through its
 * timed cycle.
 */
using UnityEngine;

public class EnemyBossB01State {
	public EnemyBossB01State () { }

	public bool Die { get; set; }

	public bool Attack { get; set; }

	public bool CoverDown { get; set; }

	public bool CoverIdle { get; set; }

	public bool CoverUp { get; set; }

	public bool Frozen { get; set; }

	public bool Idle { get; set; }

	public bool Down1 { get; set; }

	public bool Down2 { get; set; }

	public bool Up { get; set; }

	/// <summary>
	/// Clears every flag except Up, which starts true; the boss sets Idle and Down1 right after
	/// calling this.
	/// </summary>
	public virtual void Initialize () {
		Die = false;
		Attack = false;
		CoverDown = false;
		Frozen = false;
		Idle = false;
		CoverUp = false;
		CoverIdle = false;
		Down1 = false;
		Down2 = false;
		Up = true;
	}
}
