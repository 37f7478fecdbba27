using UnityEngine;

/// <summary>
/// E08B Enemy State
/// </summary>
public class EnemyE08BState
{
    /// <summary>
    /// Initializes this instance.
    /// </summary>
    public virtual void Initialize()
    {
        // Initialize sets all five flags to false, which matters only when an instance is reused.
        // Nothing here keeps the flags exclusive. EnemyE08B.Check sets Idle right after this, and
        // once Die is set it keeps Attack and Idle false every frame.
        this.Idle = false;
        this.Frozen = false;
        this.Attack = false;
        this.Die = false;
        this.DieBurn = false;
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="EnemyE08BState"/> is Idle.
    /// </summary>
    /// <value><c>true</c> if Idle; otherwise, <c>false</c>.</value>
    public bool Idle { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="EnemyE08BState"/> is Frozen.
    /// </summary>
    /// <value><c>true</c> if Frozen; otherwise, <c>false</c>.</value>
    public bool Frozen { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="EnemyE08BState"/> is Attack.
    /// </summary>
    /// <value><c>true</c> if Attack; otherwise, <c>false</c>.</value>
    public bool Attack { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="EnemyE08BState"/> is Die.
    /// </summary>
    /// <value><c>true</c> if Die; otherwise, <c>false</c>.</value>
    public bool Die { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="EnemyE08BState"/> is Die Burn.
    /// </summary>
    /// <value><c>true</c> if Die Burn; otherwise, <c>false</c>.</value>
    public bool DieBurn { get; set; }
}
