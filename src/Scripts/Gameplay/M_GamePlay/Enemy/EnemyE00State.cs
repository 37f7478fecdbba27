/*
 * Holds nine independent flags for this enemy's state, with nothing keeping them exclusive.
 * Initialize sets every flag false and is virtual.
 */
using UnityEngine;

public class EnemyE00State {

	#region Public Properties

	public bool Die1 { get; set; }

	public bool Die2 { get; set; }

	public bool DieBurn { get; set; }

	public bool Frozen { get; set; }

	public bool FrozenRun { get; set; }

	public bool Idle { get; set; }

	public bool IdleFly { get; set; }

	public bool RunReady { get; set; }

	public bool RunFast { get; set; }

	#endregion

	public virtual void Initialize()
	{
		Die1 = false;
		Die2 = false;
		DieBurn = false;
		Frozen = false;
		FrozenRun = false;
		Idle = false;
		IdleFly = false;
		RunReady = false;
		RunFast = false;
	}
}
