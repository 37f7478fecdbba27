/*
 * Drives each of the five boss scenes through a timed run and checks boss states, spawned clones,
 * the health bar and the stage-clear screen at fixed frame counts. Other tests check one rule
 * each, in scenes where the test moves the player or drops in colliders itself. Play.File runs are
 * steered by nothing but frame counts, so every check depends on what the scene has done by that
 * frame, while Play.Objects runs move the player by hand. Player and Boss look objects up on each
 * call, Touch makes tagged trigger boxes, and AssertStageCleared holds the checks shared by every
 * cleared stage.
 */
using UnityEngine;
using Xunit;

public class BossTests
{
	/// <summary>
	/// Looked up again on every access, so it returns whichever Player object exists at that
	/// moment.
	/// </summary>
	static MainCharacter Player { get { return Play.Get<MainCharacter>("Player"); } }

	/// <summary>
	/// The boss starts inactive (see the wake test), so it is reached through the EnableBoss
	/// reference rather than by name; EnableBoss itself is gone once the player wakes the boss, so
	/// this only works before that.
	/// </summary>
	static GameObject Boss()
	{
		return Play.Get<EnableBoss>("EnableBoss").Boss;
	}

	/// <summary>
	/// boss is the value PlayerPrefs "Boss" must hold after the clear: 1 for b01, 2 for b02, 3 for
	/// b04 and 4 for b05, while the b03 run, which ends without a clear, expects 0.
	/// </summary>
	static void AssertStageCleared(int boss)
	{
		Assert.NotNull(Play.Find("ClearTitle"));
		Assert.Null(Play.Find("LeftPanel"));
		Assert.False(Player.JumpEnabled);
		Assert.Equal(boss, PlayerPrefs.GetInt("Boss"));
		Assert.DoesNotContain("ERROR", Play.Log.ToString());
	}

	/// <summary>
	/// The box is named after its tag so Play.Find can reach it; it has no Rigidbody2D, so a
	/// trigger contact only registers when the other collider brings one, which is why the wake
	/// test adds a body to its walker.
	/// </summary>
	static GameObject Touch(string tag, Vector3 at)
	{
		GameObject go = new GameObject(tag);
		go.tag = tag;
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		go.transform.position = at;
		return go;
	}

	[Fact]
	public void TheWormIsJumpedOnThreeTimesAndTheStageIsCleared()
	{
		Play.File("boss-b01.scene");
		Play.Frames(30);
		Assert.NotNull(Play.Find("UIHeart"));
		EnemyBossB01 worm = Play.Get<EnemyBossB01>("Boss");
		Play.Frames(70);
		// dem counts the jumps landed on the worm: 1 by frame 100 (30 + 70), and 3 with Die set by
		// frame 530 (100 + 60 + 140 + 230).
		Assert.Equal(1, worm.dem);
		Play.Frames(60);
		Assert.NotNull(Play.Find("Fire(Clone)"));
		Play.Frames(140);
		// The health bar's local x serves as the damage read-out throughout: 0 while untouched,
		// lower with each hit; here it must be -25 to one decimal place.
		Assert.Equal(-25f, Play.Find("HealthBar").transform.localPosition.x, 1);
		Play.Frames(230);
		Assert.Equal(3, worm.dem);
		Assert.True(worm.EnemyState.Die);
		Assert.NotNull(Play.Find("SnakeBurst(Clone)"));
		Assert.Null(Play.Find("UIHeart"));
		Play.Frames(170);
		AssertStageCleared(1);
		Play.Frames(50);
		Assert.Null(Play.Find("Boss"));
	}

	[Fact]
	public void TheMachineCoreIsJumpedOnFiveTimesBetweenBombRainsAndTheStageIsCleared()
	{
		Play.File("boss-b02.scene");
		Play.Frames(170);
		// JumpCheck.i counts jumps landed on the core; frame 170 is also when the charge test
		// below lands its counted jump.
		Assert.Equal(1, Play.Get<checkPlayerJump>("JumpCheck").i);
		Play.Frames(130);
		Assert.True(Play.Find("HealthBar").transform.localPosition.x < -16f);
		Play.Frames(140);
		Assert.NotNull(Play.Find("SmallBom(Clone)"));
		Play.Frames(180);
		Assert.NotNull(Play.Find("FirePillar(Clone)"));
		Play.Frames(390);
		Assert.NotNull(Play.Find("BigBom(Clone)"));
		Play.Frames(1550);
		// By frame 2560 (170 + 130 + 140 + 180 + 390 + 1550) all five jumps have landed and the
		// core has burst into a BossPiece clone.
		Assert.Equal(5, Play.Get<checkPlayerJump>("JumpCheck").i);
		Assert.NotNull(Play.Find("BossPiece(Clone)"));
		Assert.Null(Play.Find("UIHeart"));
		Assert.DoesNotContain("ERROR", Play.Log.ToString());
		Play.Frames(140);
		AssertStageCleared(2);
		Assert.Equal(2, Player.Health);
	}

	[Fact]
	public void TheSeaBossDroppedOnAndShotWhileOpenDiesWithoutAStageClear()
	{
		Play.File("boss-b03.scene");
		Play.Frames(118);
		Assert.Null(Play.Find("Shell"));
		Play.Frames(42);
		Assert.NotNull(Play.Find("BossShot(Clone)"));
		Play.Frames(220);
		Assert.NotNull(Play.Find("SwarmColumn(Clone)"));
		EnemyBossB03 boss = Play.Get<EnemyBossB03>("Boss");
		Play.Frames(160);
		Assert.True(boss.EnemyState.HitIdle);
		// In HitIdle the boss lies low, at y -0.44 to two decimals, at frame 540.
		Assert.Equal(-0.44f, boss.transform.position.y, 2);
		Play.Frames(40);
		Assert.True(boss.EnemyState.Die);
		Play.Frames(120);
		Assert.Null(Play.Find("Boss"));
		// No stage clear for this boss: PlayerPrefs "Boss" stays 0 and no ClearTitle appears.
		Assert.Equal(0, PlayerPrefs.GetInt("Boss"));
		Assert.Null(Play.Find("ClearTitle"));
		Assert.DoesNotContain("ERROR", Play.Log.ToString());
	}

	[Fact]
	public void TheHeadMachineIsJumpedOnAtBothEndsAndTheStageIsCleared()
	{
		Play.File("boss-b04.scene");
		// One 1000-frame stretch before the first check; a bar below -10 shows a hit has landed.
		Play.Frames(1000);
		Assert.True(Play.Find("HealthBar").transform.localPosition.x < -10f);
		Play.Frames(100);
		Assert.NotNull(Play.Find("Segment(Clone)"));
		Play.Frames(1150);
		Assert.True(Play.Get<EnemyBossB04>("Head5").EnemyState.Die);
		Assert.NotNull(Play.Find("SnakeBurst(Clone)"));
		Play.Frames(150);
		AssertStageCleared(3);
		Play.Frames(50);
		Assert.Null(Play.Find("Machine"));
	}

	[Fact]
	public void TheGrowingBossIsHitWhileSmallThreeTimesAndTheStageIsCleared()
	{
		Play.File("boss-b05.scene");
		Play.Frames(130);
		EnemyBossB05 boss = Play.Get<EnemyBossB05>("Boss");
		Assert.Equal(new Vector2(2.8f, 2.2f), boss.GetComponent<BoxCollider2D>().size);
		Play.Frames(70);
		Assert.NotNull(Play.Find("Pull"));
		Play.Frames(220);
		Assert.NotNull(Play.Find("Rock(Clone)"));
		Play.Frames(250);
		Assert.True(Play.Find("HealthBar").transform.localPosition.x < -20f, "jumped on");
		Play.Frames(100);
		Assert.True(Play.Find("HealthBar").transform.localPosition.x < -40f, "shot");
		Play.Frames(350);
		Assert.NotNull(Play.Find("E15(Clone)"));
		Play.Frames(190);
		Assert.True(boss.EnemyState.Die);
		Play.Frames(150);
		AssertStageCleared(4);
		Play.Frames(50);
		Assert.Null(Play.Find("Boss"));
	}

	[Fact]
	public void OnlyThePlayerWakesTheBossAndShowsItsHealthBar()
	{
		Play.Objects("boss-b01.scene");
		Play.Frames(2);
		GameObject boss = Boss();
		GameObject walker = Touch("Enemy", new Vector3(2f, 0f, 0f));
		// The kinematic body makes the enemy's trigger contact with EnableBoss register, so a
		// still-inactive boss shows the contact was ignored rather than never made.
		walker.AddComponent<Rigidbody2D>().isKinematic = true;
		Play.Frames(5);
		Assert.False(boss.activeSelf);
		Assert.Null(Play.Find("UIHeart"));
		// The same spot the other b01 tests use to wake the boss.
		Player.transform.position = new Vector3(2f, -0.1f, 0f);
		Play.Frames(2);
		Assert.True(boss.activeSelf);
		Assert.NotNull(Play.Find("UIHeart"));
		// The wake trigger removes itself, so Boss() no longer works from here on.
		Assert.Null(Play.Find("EnableBoss"));
	}

	[Fact]
	public void ABlastHurtsTheWormAndARisenWormsBodySendsOutAFireBody()
	{
		Play.Objects("boss-b01.scene");
		Player.transform.position = new Vector3(2f, -0.1f, 0f);
		Play.Frames(20);
		EnemyBossB01 worm = Play.Get<EnemyBossB01>("Boss");
		// The Boom box is dropped on the worm and destroyed once the hit is counted, so it no
		// longer overlaps the worm during the next 500 frames.
		GameObject blast = Touch("Boom", worm.transform.position);
		Play.Frames(2);
		Assert.Equal(1, worm.dem);
		Assert.True(worm.EnemyState.CoverUp);
		Object.Destroy(blast);
		Play.Frames(500);
		Assert.True(worm.transform.position.y > 1.5f, "risen");
		Assert.NotNull(Play.Find("BodyAttack(Clone)"));
		Play.Frames(200);
		Assert.NotNull(Play.Find("FireBody(Clone)"));
	}

	[Fact]
	public void TheCoreCountsAJumpOnlyWhileItCharges()
	{
		Play.Objects("boss-b02.scene");
		Play.Frames(5);
		// The player walks right for 31 frames and is then dropped at (-0.3, 1.5) from JumpCheck
		// at frame 61, when the core is not charging, so i stays 0; the second drop at frame 170
		// (61 + 40 + 69) falls in a charge and counts.
		Player.SetHorizontalMove(1f);
		Play.Frames(31);
		Player.SetHorizontalMove(0f);
		Play.Frames(25);
		checkPlayerJump check = Play.Get<checkPlayerJump>("JumpCheck");
		Player.transform.position = check.transform.position + new Vector3(-0.3f, 1.5f, 0f);
		Play.Frames(40);
		Assert.Equal(0, check.i);
		Play.Frames(69);
		Player.transform.position = check.transform.position + new Vector3(-0.3f, 1.5f, 0f);
		Play.Frames(20);
		Assert.Equal(1, check.i);
	}

	[Fact]
	public void ASeaBossShotBeforeItLiesOpenIsNotHurtWhenItOpens()
	{
		Play.File("boss-b03.scene");
		Play.Frames(400);
		EnemyBossB03 boss = Play.Get<EnemyBossB03>("Boss");
		// A player fire shot is spawned on the boss at frame 400, before it lies open (HitIdle is
		// reached at frame 540 in the full run); at 550 it is open and alive.
		Object.Instantiate(Player.gameFireFire, boss.transform.position, Quaternion.identity);
		Play.Frames(150);
		Assert.True(boss.EnemyState.HitIdle);
		Assert.False(boss.EnemyState.Die);
	}

	[Fact]
	public void ASeaBossWithHitsLeftRecoversRisesAndThrowsAHand()
	{
		Play.File("boss-b03.scene");
		// number is set before the first frame runs; with 2 the boss is dead at frame 600, then up
		// again by 780 in AttackIdle4 above y 2 with a Hand clone out.
		Boss().GetComponent<EnemyBossB03>().number = 2;
		Play.Frames(600);
		EnemyBossB03 boss = Play.Get<EnemyBossB03>("Boss");
		Assert.True(boss.EnemyState.Die);
		Play.Frames(180);
		Assert.False(boss.EnemyState.Die);
		Assert.True(boss.EnemyState.AttackIdle4);
		Assert.True(boss.transform.position.y > 2f);
		Assert.NotNull(Play.Find("Hand(Clone)"));
	}

	[Fact]
	public void AHeadJumpedOnWhileItThrowsFireIsNotHurt()
	{
		Play.Objects("boss-b04.scene");
		Play.Frames(955);
		// The jump starts at frame 955, steers left from 963 and is released at 970; at frame 1003
		// Head5 has been hit while a Fire clone is out and Attack is off.
		Player.JumpStart();
		Play.Frames(8);
		Player.SetHorizontalMove(-1f);
		Play.Frames(7);
		Player.JumpStop();
		Play.Frames(3);
		Player.SetHorizontalMove(0f);
		Play.Frames(30);
		EnemyBossB04 head = Play.Get<EnemyBossB04>("Head5");
		Assert.True(head.stompable.hit);
		Assert.NotNull(Play.Find("Fire(Clone)"));
		Assert.False(head.EnemyState.Attack);
		Play.Frames(50);
		// The bar still at 0 fifty frames later shows the stomp did no damage.
		Assert.Equal(0f, Play.Find("HealthBar").transform.localPosition.x);
	}

	[Fact]
	public void TheGrowingBossSucksThePlayerIntoItsMouth()
	{
		Play.Objects("boss-b05.scene");
		// The player walks right for 15 frames and stands; by frame 260 the pull has carried him
		// past x 7 into DieBoss, leaving 2 lives.
		Player.SetHorizontalMove(1f);
		Play.Frames(15);
		Player.SetHorizontalMove(0f);
		Play.Frames(245);
		Assert.True(Player.transform.position.x > 7f);
		Assert.True(Player.BehaviorState.DieBoss);
		Assert.Equal(2, GameManager.Instance.Lifes);
	}

	[Fact]
	public void AKillColliderHurtsTheGrowingBossOnlyWhileItIsSmall()
	{
		Play.Objects("boss-b05.scene");
		Player.SetHorizontalMove(1f);
		Play.Frames(90);
		Player.SetHorizontalMove(0f);
		Play.Frames(40);
		EnemyBossB05 boss = Play.Get<EnemyBossB05>("Boss");
		// This Kill box lasts 0.1 s and meets the boss at frame 130, when the bar stays at 0; the
		// second box, left in place, meets it in StunSmall at frame 560 (130 + 100 + 330) and
		// lowers the bar below -20.
		Object.Destroy(Touch("Kill", boss.transform.position), 0.1f);
		Play.Frames(100);
		Assert.Equal(0f, Play.Find("HealthBar").transform.localPosition.x);
		Play.Frames(330);
		Assert.True(boss.EnemyState.StunSmall);
		Touch("Kill", boss.transform.position);
		Play.Frames(100);
		Assert.True(Play.Find("HealthBar").transform.localPosition.x < -20f);
	}
}
