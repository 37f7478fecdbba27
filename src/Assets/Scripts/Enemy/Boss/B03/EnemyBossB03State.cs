/// <summary>
/// Boolean flags, one per boss phase, read and switched by EnemyBossB03. Initialize clears all
/// eleven, and nothing here prevents more than one from being true at the same time.
/// </summary>
public class EnemyBossB03State  {
	public bool Die{ get; set; }
	public bool Attack{ get; set; }
	public bool AttackIdle1{ get; set; }
	public bool AttackIdle2{ get; set; }
	public bool AttackIdle3{ get; set; }
	public bool AttackIdle4{ get; set; }
	public bool HitClose{ get; set; }
	public bool HitDown{ get; set; }
	public bool HitIdle{ get; set; }
	public bool HitOpen{ get; set; }
	public bool Idle{ get; set; }
	public virtual void Initialize(){
		Die = false;
		Attack = false;
		AttackIdle1 = false;
		AttackIdle2 = false;
		Idle = false;
		HitClose = false;
		HitDown = false;
		HitIdle = false;
		HitOpen = false;
		AttackIdle3 = false;
		AttackIdle4 = false;
	}
}
