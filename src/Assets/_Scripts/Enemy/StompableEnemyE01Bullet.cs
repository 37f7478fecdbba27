// StompableE16Bullet's checks on an E01 bullet: the same stomps, read off its state
public class StompableEnemyE01Bullet : StompableE16Bullet
{
	public EnemyE01IdleBullet enemyE01;

	protected override bool EnemySleep { get { return enemyE01.EnemyState.Sleep; } }
	protected override bool EnemySpin { get { return enemyE01.EnemyState.Spin; } }
	protected override bool EnemyWakeUp { get { return enemyE01.EnemyState.WakeUp; } }
}
