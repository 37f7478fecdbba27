/*
 * Plays each enemy type through a scene: E00, Enemy1, E01, E02, their bullet forms and E03Bullet.
 * After fixed frame counts it checks state flags, layers, clips, parents, positions and the
 * GameManager score. The totals show how points add up here: a knock-out by shot, shell, brick,
 * bomb, kill trigger or thrown block adds 50. A stomp or the "Thung" tag adds 100, and a second
 * stomp in the same jump adds 200. Player and E00 look their object up on every call, so they
 * follow the new objects after Play.Objects reloads a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J-enemy-E00, Enemy1, E01, E01Bullet, E02, E02Bullet, E03Bullet, and the J-enemy-common rules through E00
public class EnemyTests
{
	/// <summary>
	/// A property, not a cached field, so each use fetches the player of the scene that is loaded
	/// now.
	/// </summary>
	static MainCharacter Player { get { return Play.Get<MainCharacter>("Player"); } }

	static EnemyE00 E00(string name)
	{
		return Play.Get<EnemyE00>(name);
	}

	// a trigger with the tag where an enemy stands: a brick bumped from below, a bomb, lava...
	static void Touch(string tag, Vector3 at)
	{
		GameObject thing = new GameObject(tag);
		thing.tag = tag;
		thing.AddComponent<BoxCollider2D>().isTrigger = true;
		// Set 0.3 above the point, usually the enemy's own position, so the trigger overlaps the
		// enemy's body. The trigger has no Rigidbody2D, so Unity reports the contact only if the
		// enemy has one.
		thing.transform.position = at + new Vector3(0f, 0.3f, 0f);
	}

	[Fact]
	public void AnE00TurnsAtTheLedgeIsStompedFlatAndAChargingOneSlidesFrozenIntoTheWall()
	{
		Play.File("enemy-e00.scene");
		Play.Frames(20);
		// By frame 20 the runner is getting ready to charge. By frame 50 it has been frozen
		// mid-run into a sliding ice cube.
		Assert.True(E00("Runner").EnemyState.RunReady);
		Play.Frames(30);
		Assert.True(E00("Runner").EnemyState.FrozenRun);
		Assert.NotNull(Play.Find("CubeIceRun(Clone)"));
		Play.Frames(50);
		// Direction -1 at frame 100 means the walker has turned at the ledge.
		Assert.Equal(-1f, Play.Get<AISimpleWalk>("Walker")._direction.x);
		Play.Frames(50);
		Assert.Equal(50, GameManager.Instance.Points);
		Play.Frames(20);
		Assert.True(E00("Walker").EnemyState.Die2);
		// Scale y 0.3 is the flattened walker. The stomp adds 100 to the earlier 50 for 150, and
		// the player's health is still 3.
		Assert.Equal(0.3f, E00("Walker").transform.localScale.y);
		Assert.Equal(150, GameManager.Instance.Points);
		Assert.Equal(3, Player.Health);
		Play.Frames(80);
		// Both knocked-out enemies have been removed by frame 300.
		Assert.Null(Play.Find("Walker"));
		Assert.Null(Play.Find("Runner"));
	}

	[Fact]
	public void AStompedShellSleepsIsThrownSpinsIntoAWalkerAndOneLeftAloneWakesUp()
	{
		Play.File("enemy-enemy1.scene");
		Play.Frames(70);
		Enemy1 shell = Play.Get<Enemy1>("Shell");
		Assert.True(shell.EnemyState.Sleep);
		// A sleeping shell is on layer 10. In EnemyShellTests a spinning shell is checked on layer
		// 12.
		Assert.Equal(10, shell.gameObject.layer);
		Play.Frames(75);
		Assert.Equal(Player.transform, shell.transform.parent);
		Play.Frames(75);
		Assert.True(shell.EnemyState.Spin);
		// A positive x speed means the kicked shell moves in the direction it was thrown.
		Assert.True(shell._controller.Speed.x > 0f, "spins the way it was thrown");
		Play.Frames(40);
		Assert.True(E00("Walker").EnemyState.Die1);
		Assert.Equal(50, GameManager.Instance.Points);
		Play.Frames(40);
		Assert.True(Play.Get<Enemy1>("Sleeper").EnemyState.Sleep);
		Play.Frames(120);
		Assert.Null(Play.Find("Shell"));
		Assert.Null(Play.Find("Walker"));
		// The sleeper is asleep at frame 300, waking at frame 420 and walking again by frame 520.
		Assert.True(Play.Get<Enemy1>("Sleeper").EnemyState.WakeUp);
		Play.Frames(100);
		Assert.True(Play.Get<Enemy1>("Sleeper").EnemyState.Idle);
		Assert.True(Play.Find("Sleeper").transform.position.x > 40.1f, "walks again");
		Assert.Equal(1, Player.Health);
		// A new stomp from 2 units above puts it back to sleep. The player is then moved away to x
		// = 30, and the test waits 420 frames for the sleeper to wake again.
		Player.transform.position = Play.Find("Sleeper").transform.position + new Vector3(0f, 2f, 0f);
		Play.Frames(20);
		Assert.True(Play.Get<Enemy1>("Sleeper").EnemyState.Sleep);
		Player.transform.position = new Vector3(30f, -0.1f, 0f);
		Play.Frames(420);
		Assert.True(Play.Get<Enemy1>("Sleeper").EnemyState.WakeUp);
	}

	[Fact]
	public void AWingedE01BouncedOnLosesItsWingsThenSleepsThenSpinsIntoAnotherShell()
	{
		Play.File("enemy-e01.scene");
		Play.Frames(100);
		EnemyE01 flyer = Play.Get<EnemyE01>("Flyer");
		// The order Idle (frame 100), Sleep (frame 160), Spin (frame 200) and victim out (frame
		// 250) is the path from flyer to kicked shell. The flyer is removed by frame 400.
		Assert.Equal(2, flyer.Heath);
		Assert.True(flyer.EnemyState.Idle);
		Play.Frames(60);
		Assert.True(flyer.EnemyState.Sleep);
		Play.Frames(40);
		Assert.True(flyer.EnemyState.Spin);
		Play.Frames(50);
		Assert.True(Play.Get<Enemy1>("Victim").EnemyState.Die1);
		Assert.Equal(50, GameManager.Instance.Points);
		Play.Frames(150);
		Assert.Null(Play.Find("Flyer"));
		Assert.Equal(1, Player.Health);
	}

	[Fact]
	public void AnE01BulletFliesLevelUntilBouncedOnThenWalksSleepsAndSpins()
	{
		Play.File("enemy-e01bullet.scene");
		Play.Frames(50);
		EnemyE01IdleBullet bullet = Play.Get<EnemyE01IdleBullet>("Bullet");
		Assert.True(bullet.EnemyState.IdleBullet);
		// It flies level at y = -0.4. After the bounce it walks at -0.5, 0.1 lower.
		Assert.Equal(-0.4f, bullet.transform.position.y, 2);
		Play.Frames(70);
		Assert.True(bullet.EnemyState.Idle);
		Assert.Equal(-0.5f, bullet.transform.position.y, 2);
		Play.Frames(50);
		Assert.True(bullet.EnemyState.Sleep);
		Play.Frames(50);
		Assert.True(bullet.EnemyState.Spin);
		Play.Frames(40);
		Assert.True(Play.Get<Enemy1>("Victim").EnemyState.Die1);
		Play.Frames(160);
		Assert.Null(Play.Find("Bullet"));
		Assert.Equal(1, Player.Health);
	}

	[Fact]
	public void AFrozenE02ThrownByThePlayerKnocksOutAHopperAndBreaksOnLanding()
	{
		Play.File("enemy-e02.scene");
		Play.Frames(30);
		Assert.True(Play.Get<EnemyE02>("Walker").EnemyState.Frozen);
		// The ice cube is a child of the frozen walker, so it goes along when the player carries
		// the walker at frame 66.
		Assert.Equal(Play.Find("Walker").transform, Play.Find("CubeIce(Clone)").transform.parent);
		Play.Frames(36);
		Assert.Equal(Player.transform, Play.Find("Walker").transform.parent);
		Play.Frames(48);
		Assert.True(Play.Get<EnemyE02>("Hopper").EnemyState.Die);
		Play.Frames(8);
		Assert.True(Play.Get<EnemyE02>("Walker").EnemyState.Die);
		Assert.Equal("SmallCubeDie", Play.Get<tk2dSpriteAnimator>("CubeIce(Clone)").CurrentClip);
		// Two knock-outs at 50 each make 100: the hopper first, then the walker 8 frames later
		// when it lands.
		Assert.Equal(100, GameManager.Instance.Points);
		Play.Frames(128);
		Assert.Null(Play.Find("Walker"));
		Assert.Null(Play.Find("Hopper"));
		Assert.Null(Play.Find("CubeIce(Clone)"));
	}

	[Fact]
	public void AnE02BulletFliesLevelOverAPitUntilAFireballKnocksItOut()
	{
		Play.File("enemy-e02bullet.scene");
		Play.Frames(90);
		Transform bullet = Play.Find("Bullet").transform;
		// At frame 90 the bullet is between x 6 and 9 and still at y -0.3 to one decimal, so it is
		// flying level over the pit and not dropping.
		Assert.InRange(bullet.position.x, 6f, 9f);
		Assert.Equal(-0.3f, bullet.position.y, 1);
		Play.Frames(85);
		Assert.True(Play.Get<EnemyE02IdleBullet>("Bullet").EnemyState.Die);
		Assert.Equal("Die", Play.Get<tk2dSpriteAnimator>("BulletSprite").CurrentClip);
		Assert.Equal(50, GameManager.Instance.Points);
		Play.Frames(125);
		Assert.Null(Play.Find("Bullet"));
	}

	[Fact]
	public void AnE03BulletFliesLevelUntilBouncedOnThenWalksSleepsAndSpins()
	{
		Play.File("enemy-e03bullet.scene");
		Play.Frames(50);
		EnemyE03IdleBullet bullet = Play.Get<EnemyE03IdleBullet>("Bullet");
		Assert.True(bullet.EnemyState.IdleBullet);
		Play.Frames(70);
		Assert.Equal(2, bullet.Heath);
		Assert.Equal(-0.5f, bullet.transform.position.y, 2);
		Play.Frames(50);
		Assert.True(bullet.EnemyState.Sleep);
		// The Sleep clip plays on the BulletSprite child, not on the Bullet object.
		Assert.Equal("Sleep", Play.Get<tk2dSpriteAnimator>("BulletSprite").CurrentClip);
		Play.Frames(50);
		Assert.True(bullet.EnemyState.Spin);
		Play.Frames(40);
		Assert.True(Play.Get<Enemy1>("Victim").EnemyState.Die1);
		Play.Frames(160);
		Assert.Null(Play.Find("Bullet"));
		Assert.Equal(1, Player.Health);
	}

	[Fact]
	public void AFireShotKnocksAnE00OutForItsPointsAndItFliesOffAndGoes()
	{
		Play.Objects("enemy-e00.scene");
		Play.Frames(5);
		Player.status = 2;
		Player.Shotting();
		Play.Frames(20);
		EnemyE00 runner = E00("Runner");
		Assert.True(runner.EnemyState.Die1);
		Assert.Equal(0, runner.gameObject.layer);
		Assert.Equal(50, GameManager.Instance.Points);
		Assert.Equal("50", Play.Find("PointText(Clone)").GetComponentInChildren<Text>().text);
		Assert.NotNull(Play.Find("HitEffect(Clone)"));
		Play.Frames(50);
		Assert.True(runner.transform.position.y < -2f, "flies off");
		Play.Frames(60);
		Assert.Null(Play.Find("Runner"));
		// The score is still 50 after the runner has fallen away and been destroyed, so a
		// knock-out scores only once.
		Assert.Equal(50, GameManager.Instance.Points);
	}

	[Fact]
	public void AnIceShotHoldsAnE00InIceForSixSecondsWhenFireCannotHurtIt()
	{
		Play.Objects("enemy-e00.scene");
		// With the runner removed, the walker is the only target the shots can reach.
		Object.Destroy(Play.Find("Runner"));
		Play.Frames(5);
		Player.transform.position = new Vector3(8f, 0f, 0f);
		Player.Shotting();
		Play.Frames(20);
		EnemyE00 walker = E00("Walker");
		Assert.True(walker.EnemyState.Frozen);
		Assert.Equal(10, walker.gameObject.layer);
		Assert.Equal(walker.transform, Play.Find("CubeIce(Clone)").transform.parent);
		// x is saved once the walker is frozen. The fire shot that follows ends in its FireDie
		// clip, and the walker stays frozen at that same x.
		float x = walker.transform.position.x;
		Player.status = 2;
		Player.Shotting();
		Play.Frames(20);
		Assert.Equal("FireDie", Play.Get<tk2dSpriteAnimator>("FireSprite").CurrentClip);
		Play.Frames(30);
		Assert.True(walker.EnemyState.Frozen);
		Assert.Equal(x, walker.transform.position.x, 2);
		// After 250 more frames the walker is no longer frozen: it is Idle, back on layer 12, and
		// the cube is gone. Ten frames later it has moved. None of the shots has scored.
		Play.Frames(250);
		Assert.False(walker.EnemyState.Frozen);
		Assert.True(walker.EnemyState.Idle);
		Assert.Equal(12, walker.gameObject.layer);
		Assert.Null(Play.Find("CubeIce(Clone)"));
		Play.Frames(10);
		Assert.NotEqual(x, walker.transform.position.x, 2);
		Assert.Equal(0, GameManager.Instance.Points);
	}

	[Theory]
	[InlineData("Kill", false)]
	[InlineData("KillAll", false)]
	[InlineData("Boom", false)]
	[InlineData("BrickUp", false)]
	[InlineData("Thung", true)]
	public void BricksBombsBarrelsAndKillTriggersKnockAnE00Out(string tag, bool squashed)
	{
		Play.Objects("enemy-e00.scene");
		Object.Destroy(Play.Find("Runner"));
		Play.Frames(5);
		Touch(tag, Play.Find("Walker").transform.position);
		Play.Frames(2);
		// Only the "Thung" case gives Die2 and 100 points. Every other tag gives Die1 and 50. In
		// every case the walker is removed within 110 frames.
		Assert.Equal(squashed, E00("Walker").EnemyState.Die2);
		Assert.Equal(!squashed, E00("Walker").EnemyState.Die1);
		Assert.Equal(squashed ? 100 : 50, GameManager.Instance.Points);
		Play.Frames(110);
		Assert.Null(Play.Find("Walker"));
	}

	[Fact]
	public void DisableTakesAnE00AwayAndLavaBurnsIt()
	{
		Play.Objects("enemy-e00.scene");
		Play.Frames(5);
		Touch("Disable", Play.Find("Walker").transform.position);
		Touch("Lava", Play.Find("Runner").transform.position);
		Play.Frames(1);
		// Disable removes the walker outright within one frame. Lava sets DieBurn and parents a
		// FireBurn effect to the runner. Neither one scores.
		Assert.Null(Play.Find("Walker"));
		Assert.True(E00("Runner").EnemyState.DieBurn);
		Assert.Equal(Play.Find("Runner").transform, Play.Find("FireBurn(Clone)").transform.parent);
		Play.Frames(25);
		Assert.Null(Play.Find("Runner"));
		Assert.Equal(0, GameManager.Instance.Points);
	}

	[Fact]
	public void TwoE00MeetingTurnRoundButOneRunningFastKnocksTheOtherOut()
	{
		Play.Objects("enemy-e00.scene");
		Play.Frames(1);
		// In this half the player is moved to x = -5. With the walker set at x = 2, the two
		// enemies meet and both turn, and neither is knocked out.
		Player.transform.position = new Vector3(-5f, 0f, 0f);
		Play.Find("Walker").transform.position = new Vector3(2f, -0.5f, 0f);
		Play.Frames(40);
		Assert.Equal(-1f, Play.Get<AISimpleWalk>("Walker")._direction.x);
		Assert.Equal(1f, Play.Get<AISimpleWalk>("Runner")._direction.x);
		Assert.False(E00("Walker").EnemyState.Die1 || E00("Runner").EnemyState.Die1);
		// The scene is reloaded and the walker placed the same way, but the player is left where
		// the scene puts him. This time the runner charges (RunFast) and knocks the walker out.
		// E00 finds the new objects.
		Play.Objects("enemy-e00.scene");
		Play.Frames(1);
		Play.Find("Walker").transform.position = new Vector3(2f, -0.5f, 0f);
		Play.Frames(70);
		Assert.True(E00("Runner").EnemyState.RunFast);
		Assert.True(E00("Walker").EnemyState.Die1);
		Assert.False(E00("Runner").EnemyState.Die1);
	}

	[Fact]
	public void AFrozenE00IsLiftedAndThrownAtAnotherAndBreaksWhenItLands()
	{
		Play.Objects("enemy-e00.scene");
		Play.Frames(1);
		Player.transform.position = new Vector3(8f, 0f, 0f);
		Play.Find("Runner").transform.position = new Vector3(13.5f, -0.5f, 0f);
		// Speed 0 keeps the runner at x = 13.5, where the thrown walker should land. RayLength is
		// set to 0.5 as well.
		E00("Runner").Speed = 0f;
		Play.Get<AISimpleWalk>("Runner").RayLength = 0.5f;
		Player.Shotting();
		Play.Frames(20);
		EnemyE00 walker = E00("Walker");
		Assert.True(walker.EnemyState.Frozen);
		// The player is placed half a unit left of the frozen walker, on its level, before
		// pressing up.
		Player.transform.position = new Vector3(walker.transform.position.x - 0.5f, -0.1f, 0f);
		Play.Frames(2);
		Player.HoldUp(true);
		Play.Frames(2);
		Assert.Equal(Player.transform, walker.transform.parent);
		Assert.True(walker.transform.position.y > 0.5f, "above the player's head");
		Player.HoldDown(true);
		Play.Frames(60);
		Assert.True(E00("Runner").EnemyState.Die1);
		Assert.True(walker.EnemyState.Die1);
		Assert.Equal("SmallCubeDie", Play.Get<tk2dSpriteAnimator>("CubeIce(Clone)").CurrentClip);
		// 50 for each of the two knock-outs, the runner hit and the walker breaking.
		Assert.Equal(100, GameManager.Instance.Points);
	}

	[Fact]
	public void StompsInOneJumpDoubleThePointsUntilThePlayerIsBackOnTheGround()
	{
		Play.Objects("enemy-e00.scene");
		Play.Frames(1);
		foreach (string name in new[] { "Walker", "Runner" }) {
			// Both enemies stand still (Speed 0), one at x = 2 and one at x = 4. One fall from (2,
			// 1.5) lands on the walker, and a 2-unit shift then puts the bouncing player over the
			// runner.
			E00(name).Speed = 0f;
			Play.Get<AISimpleWalk>(name).RayLength = 0.5f;
		}
		Play.Find("Walker").transform.position = new Vector3(2f, -0.5f, 0f);
		Play.Find("Runner").transform.position = new Vector3(4f, -0.5f, 0f);
		Player.transform.position = new Vector3(2f, 1.5f, 0f);
		Play.Frames(30);
		Assert.True(E00("Walker").EnemyState.Die2);
		Assert.Equal(100, GameManager.Instance.Points);
		Assert.Equal(1, GameManager.Instance.demEnemy);
		Assert.Equal("100", Play.Find("PointText(Clone)").GetComponentInChildren<Text>().text);
		Player.transform.position += new Vector3(2f, 0f, 0f);
		Play.Frames(60);
		Assert.True(E00("Runner").EnemyState.Die2);
		// Trace: the first stomp gives 100 with demEnemy 1, and the second in the same jump gives
		// 200 with demEnemy 2, for 300 in all. Once the player is grounded, demEnemy is back to 0
		// and PointDemEnemy reads 50.
		Assert.Equal(300, GameManager.Instance.Points);
		Assert.Equal(2, GameManager.Instance.demEnemy);
		Assert.Equal("200", Play.Find("PointText(Clone)").GetComponentInChildren<Text>().text);
		Play.Frames(100);
		Assert.True(Player._controller.State.IsGrounded);
		Assert.Equal(0, GameManager.Instance.demEnemy);
		Assert.Equal(50, GameManager.Instance.PointDemEnemy);
	}

	[Fact]
	public void AChargingE00TurnsAtTheWallAndCalmsDownASecondLater()
	{
		Play.Objects("enemy-e00.scene");
		Play.Frames(60);
		EnemyE00 runner = E00("Runner");
		Assert.True(runner.EnemyState.RunFast);
		// With the player moved to x = 12 the runner keeps charging. At frame 155 it is still
		// RunFast but faces +1, having turned at the wall. By frame 210 it has calmed down to
		// Idle.
		Player.transform.position = new Vector3(12f, 0f, 0f);
		Play.Frames(95);
		Assert.True(runner.EnemyState.RunFast);
		Assert.Equal(1f, Play.Get<AISimpleWalk>("Runner")._direction.x);
		Play.Frames(55);
		Assert.True(runner.EnemyState.Idle);
		Assert.False(runner.EnemyState.RunFast || runner.EnemyState.RunReady);
	}

	[Fact]
	public void AnE00WalkingOffTheLedgeFallsAndIsGoneBelowMinusTen()
	{
		Play.Objects("enemy-e00.scene");
		Play.Frames(1);
		// With AvoidFalling off, the walker walks over the ledge. At frame 151 it is between y -10
		// and -2, and by frame 201 it has been destroyed without scoring.
		Play.Get<AISimpleWalk>("Walker").AvoidFalling = false;
		Play.Frames(150);
		Assert.InRange(Play.Find("Walker").transform.position.y, -10f, -2f);
		Play.Frames(50);
		Assert.Null(Play.Find("Walker"));
		Assert.Equal(0, GameManager.Instance.Points);
	}

	[Fact]
	public void ABumpedBrickDoesNotKnockAnE02Out()
	{
		Play.Objects("enemy-e02.scene");
		Play.Frames(5);
		Touch("BrickUp", Play.Find("Walker").transform.position);
		Play.Frames(5);
		Assert.False(Play.Get<EnemyE02>("Walker").EnemyState.Die);
		// The E02 stays alive and on layer 12 after a BrickUp trigger, the same tag that knocks an
		// E00 out in the theory above.
		Assert.Equal(12, Play.Find("Walker").layer);
	}

	[Fact]
	public void AnIceShotHoldsAnE02BulletStillInTheAirForSixSeconds()
	{
		Play.Objects("enemy-e02bullet.scene");
		Play.Frames(1);
		Player.status = 4;
		Player.transform.position = new Vector3(5f, 0f, 0f);
		Play.Frames(59);
		Player.Shotting();
		Play.Frames(20);
		Transform bullet = Play.Find("Bullet").transform;
		Assert.True(Play.Get<EnemyE02IdleBullet>("Bullet").EnemyState.Frozen);
		Vector3 at = bullet.position;
		Assert.InRange(at.x, 6f, 9f);
		Play.Frames(250);
		// Vector3 equality means the bullet must not move at all during the 250 frames. Eighty
		// frames later it is unfrozen, more than 0.5 further left, and at the same height to two
		// decimals.
		Assert.Equal(at, bullet.position);
		Play.Frames(80);
		Assert.False(Play.Get<EnemyE02IdleBullet>("Bullet").EnemyState.Frozen);
		Assert.True(bullet.position.x < at.x - 0.5f, "flies on");
		Assert.Equal(at.y, bullet.position.y, 2);
	}
}
