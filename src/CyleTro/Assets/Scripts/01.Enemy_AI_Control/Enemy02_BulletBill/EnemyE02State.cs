/*
 * Holds the flags that choose what an enemy does each frame; several may be true together.
 */
using UnityEngine;

public class EnemyE02State
{
	public EnemyE02State()
	{
	}
	public bool Idle { get; set; }
	public bool Die { get; set; }
	public bool Fly { get; set; }
	public bool IdleBullet { get; set; }
	public bool Frozen { get; set; }
	public bool Sleep { get; set; }
	public bool WakeUp { get; set; }
	public bool FullWakeUp { get; set; }
	public bool DieBurn { get; set; }
	/// <summary>
	/// Clears every flag; the enemy's Start calls this right after creating the object.
	/// </summary>
	public virtual void Initialize()
	{
		Idle = false;
		Die = false;
		Fly = false;
		IdleBullet = false;
		Frozen = false;
		Sleep = false;
		WakeUp = false;
		FullWakeUp = false;
		DieBurn = false;
	}
}
