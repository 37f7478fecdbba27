/*
 * Holds the phase flags EnemyE06 reads and writes every frame; Initialize clears all seven of
 * them.
 */
using UnityEngine;

public class EnemyE06State {
	//State animation

	public bool Walk { get; set; }

	public bool Idle { get; set; }

	public bool Frozen { get; set; }

	public bool Dying { get; set; }

	public bool Blow { get; set; }

	public bool Die1 { get; set; }

	public bool DieBurn { get; set; }

	public virtual void Initialize() {
		Walk = false;
		Idle = false;
		Frozen = false;
		Dying = false;
		Blow = false;
		Die1 = false;
		DieBurn = false;
	}
}
