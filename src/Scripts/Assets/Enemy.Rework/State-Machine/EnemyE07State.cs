using UnityEngine;

/// <summary>
/// E07 Enemy State
/// </summary>
public class EnemyE07State
{
    /// <summary>
    /// Initializes this instance.
    /// </summary>
    public virtual void Initialize()
    {
        // Initialize sets all twelve flags to false. A new instance already has them false, so
        // this only matters when an instance is reused. The flags do not depend on each other, and
        // this class never stops several from being true at once. Any rule that only one state may
        // hold, such as Walk against WalkDigging or Die1 against Die2, has to be kept by the
        // caller. An override that skips this base call leaves these flags as they were.
        this.Die1 = false;
        this.Die2 = false;
        this.DigDown = false;
        this.DigUp = false;
        this.Frozen = false;
        this.Idle = false;
        this.Throw = false;
        this.ThrowCancel = false;
        this.ThrowReady = false;
        this.Walk = false;
        this.WalkDigging = false;
        this.DieBurn = false;
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="EnemyE07State"/> is Die1.
    /// </summary>
    /// <value><c>true</c> if Die1; otherwise, <c>false</c>.</value>
    public bool Die1 { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="EnemyE07State"/> is Die2.
    /// </summary>
    /// <value><c>true</c> if Die2; otherwise, <c>false</c>.</value>
    public bool Die2 { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="EnemyE07State"/> is Digging down.
    /// </summary>
    /// <value><c>true</c> if Digging down; otherwise, <c>false</c>.</value>
    public bool DigDown { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="EnemyE07State"/> is Digging Up.
    /// </summary>
    /// <value><c>true</c> if Digging Up; otherwise, <c>false</c>.</value>
    public bool DigUp { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="EnemyE07State"/> is Frozen.
    /// </summary>
    /// <value><c>true</c> if Frozen; otherwise, <c>false</c>.</value>
    public bool Frozen { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="EnemyE07State"/> is Idle.
    /// </summary>
    /// <value><c>true</c> if Idle; otherwise, <c>false</c>.</value>
    public bool Idle { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="EnemyE07State"/> is Throw.
    /// </summary>
    /// <value><c>true</c> if Throw; otherwise, <c>false</c>.</value>
    public bool Throw { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="EnemyE07State"/> is Throw Cancel.
    /// </summary>
    /// <value><c>true</c> if Throw Cancel; otherwise, <c>false</c>.</value>
    public bool ThrowCancel { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="EnemyE07State"/> is Throw Ready.
    /// </summary>
    /// <value><c>true</c> if Throw Ready; otherwise, <c>false</c>.</value>
    public bool ThrowReady { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="EnemyE07State"/> is Walk.
    /// </summary>
    /// <value><c>true</c> if Walk; otherwise, <c>false</c>.</value>
    public bool Walk { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="EnemyE07State"/> is Walk Digging.
    /// </summary>
    /// <value><c>true</c> if Walk Digging; otherwise, <c>false</c>.</value>
    public bool WalkDigging { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="EnemyE07State"/> is Die Burn.
    /// </summary>
    /// <value><c>true</c> if Die Burn; otherwise, <c>false</c>.</value>
    public bool DieBurn { get; set; }
}
