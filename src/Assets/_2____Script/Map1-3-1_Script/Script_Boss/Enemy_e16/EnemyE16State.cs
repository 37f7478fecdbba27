/*
 * Groups the on/off flags for one enemy's animation and life states; nothing here reacts to them,
 * so whichever script owns an instance reads and sets them, and each flag starts false when the
 * instance is built.
 */
using UnityEngine;

public class EnemyE16State {
	#region Methods

	public EnemyE16State(){
	}

	public bool  Idle { get; set;}
	public bool  Die1 { get; set; }
	public bool  Die2 { get; set;}
	public bool  Fly { get; set;}
	public bool  Sleep { get; set;}
	public bool  FullWakeUp { get; set; }
	public bool  Spin { get; set;}
	public bool  WakeUp { get; set; }
	public bool  IdleBullet { get;  set;}
	public bool  Frozen { get;  set;}
	public bool  Attack { get;  set;}
	public bool  DieBurn { get;  set;}

	/// <summary>
	/// Setting the parameter booleans to false.
	/// </summary>
	public virtual void Initialize() {
		Idle = false;
		Die1 = false;
		Fly = false;
		Sleep = false;
		FullWakeUp = false;
		Spin = false;
		WakeUp = false;
		IdleBullet = false;
		Die2 = false;
		Frozen = false;
		DieBurn = false;
	}

	#endregion

}
