// Stompable's checks on an E01: the same stomps, read off its state
public class StompableE01 : Stompable
{
    public EnemyE01 enemyE01;

    protected override bool EnemySleep { get { return enemyE01.EnemyState.Sleep; } }
    protected override bool EnemySpin { get { return enemyE01.EnemyState.Spin; } }
    protected override bool EnemyWakeUp { get { return enemyE01.EnemyState.WakeUp; } }
}
