/*
 * Holds nine independent flags for this enemy's state, and nothing here keeps them exclusive.
 * Initialize sets every flag false and is virtual.
 */
using UnityEngine;

public class EnemyE15State {

	#region Public Properties

	public bool Die1 { get; set; }

	public bool Die2 { get; set; }

	public bool DieBurn { get; set; }

	public bool Frozen { get; set; }

	public bool Idle { get; set; }

	public bool Walk { get; set; }

	public bool DigDown { get; set; }

	public bool DigUp { get; set; }

	public bool Throw { get; set; }

	#endregion

	public virtual void Initialize()
	{
		Die1 = false;
		Die2 = false;
		DieBurn = false;
		Frozen = false;
		Idle = false;
		Walk = false;
		DigDown = false;
		DigUp = false;
		Throw = false;
	}
}
