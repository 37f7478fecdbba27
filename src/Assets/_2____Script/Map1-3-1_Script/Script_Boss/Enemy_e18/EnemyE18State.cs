/*
 * Holds the flags that EnemyE18 reads and writes to pick its behaviour each frame; each starts
 * false, and Initialize sets all six false again so the instance can be reused.
 */
using UnityEngine;

public class EnemyE18State {
	#region Methods

	public EnemyE18State()
    {

	}
    public bool Die1 { get; set; }
    public bool Die2 { get; set; }
    public bool Frozen { get; set; }
    public bool Idle { get; set; }
    public bool Attack { get; set; }
    public bool DieBurn { get; set; }
	/// <summary>
	/// Setting all the parameter booleans to false.
	/// </summary>
	public virtual void Initialize () {
        Die1 = false;
        Die2 = false;
        Frozen = false;
        Idle = false;
        Attack = false;
        DieBurn = false;
	}

	#endregion

}
