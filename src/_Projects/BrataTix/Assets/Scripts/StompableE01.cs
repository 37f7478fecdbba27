// Stompable's checks on an E01: the same stomps, read off its state
public class StompableE01 : Stompable
{
    public new EnemyE01 enemy;

    protected override bool EnemySleep { get { return enemy.EnemyState.Sleep; } }
    protected override bool EnemySpin { get { return enemy.EnemyState.Spin; } }
    protected override bool EnemyWakeUp { get { return enemy.EnemyState.WakeUp; } }
}
