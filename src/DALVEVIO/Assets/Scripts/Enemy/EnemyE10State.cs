/*
 * Holds the boolean mode flags that EnemyE10 reads and writes on every frame; Initialize resets
 * every flag to false.
 */
using UnityEngine;

public class EnemyE10State {

#region Public Properties

    public bool Die1 { get; set; }

    public bool Die2 { get; set; }

    public bool Frozen { get; set; }

    public bool Attack { get; set; }

    public bool Idle { get; set; }

    public bool DieBurn { get; set; }

    #endregion

    public virtual void Initialize()
    {
        Die1 = false;
        Die2 = false;
        Attack = false;
        Frozen = false;
        Idle = false;
        DieBurn = false;

    }
}
