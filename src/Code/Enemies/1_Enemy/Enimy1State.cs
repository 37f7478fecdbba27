/*
 * Holds fifteen boolean state flags for an enemy, each set on its own, so nothing here stops
 * several from being true at once.
 */
using UnityEngine;

public class Enemy1State {
	public Enemy1State () { }

	public bool Idle { get; set; }

	public bool Die1 { get; set; }

	public bool Die2 { get; set; }

	public bool Fly { get; set; }

	public bool Sleep { get; set; }

	public bool FullWakeUp { get; set; }

	public bool Bullet { get; set; }

	public bool RunReady { get; set; }

	public bool RunFast { get; set; }

	public bool Spin { get; set; }

	public bool WakeUp { get; set; }

	public bool IdleBullet { get; set; }

	public bool Frozen { get; set; }

	public bool FrozenRun { get; set; }

	public bool DieBurn { get; set; }

	/// <summary>
	/// Resets all fifteen flags to false; being virtual, a subclass can override it to reset more
	/// state.
	/// </summary>
	public virtual void Initialize () {
		Idle = false;
		Die1 = false;
		Fly = false;
		Sleep = false;
		FullWakeUp = false;
		Bullet = false;
		RunReady = false;
		RunFast = false;
		Spin = false;
		WakeUp = false;
		IdleBullet = false;
		Die2 = false;
		Frozen = false;
		FrozenRun = false;
		DieBurn = false;

	}
}
