/// <summary>
/// Six independent flags for the enemy's phases and death kinds; Initialize sets every one of them
/// to false.
/// </summary>
public class EnemyE08CState
{
	public bool Idle { get; set; }
	public bool Frozen { get; set; }
	public bool Attack { get; set; }
	public bool Die1 { get; set; }
	public bool Die2 { get; set; }
	public bool DieBurn { get; set; }
	public virtual void Initialize()
	{
		Idle = false;
		Frozen = false;
		Attack = false;
		Die1 = false;
		Die2 = false;
		DieBurn = false;
	}
}
