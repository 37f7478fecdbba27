/*
 * Steps through the E04 to E08 enemies: played scenes check each one's states, animation clips,
 * layers, points and the player's health at fixed frames, while Play.Objects tests stomp, shoot,
 * freeze, carry and throw them by hand. Player.status is set before Shotting to choose the shot:
 * the fire tests set 2 and the ice tests 4, which then find an Iceball clone. Carrying goes HoldUp
 * then HoldDown a few frames apart, and the thrown enemy must land on its target within the frames
 * that follow.
 */
using UnityEngine;
using Xunit;

public class EnemyE04To08Tests
{
	static MainCharacter Player { get { return Play.Get<MainCharacter>("Player"); } }

	[Fact]
	public void E04LosesItsWingsOnTheFirstStompAndIsSquashedOnTheSecond()
	{
		Play.File("enemy-e04.scene");
		Play.Frames(5);
		EnemyE04 walker = Play.Get<EnemyE04>("E04a");
		// The winged E04 starts in Fly with the Idle Fly clip; the first stomp, by frame 40, drops
		// Heath to 1 for no points, and the second, by frame 135, squashes it to y scale 0.3 for
		// 100 points.
		Assert.True(walker.EnemyState.Fly);
		Assert.Equal("Idle Fly", Play.Get<tk2dSpriteAnimator>("E04a").CurrentClip);
		Play.Frames(35);
		Assert.Equal(1, walker.Heath);
		Assert.True(walker.EnemyState.Idle);
		Assert.Equal(0, GameManager.Instance.Points);
		Play.Frames(95);
		Assert.True(walker.EnemyState.Die2);
		Assert.Equal(0.3f, walker.transform.localScale.y, 2);
		Assert.Equal(100, GameManager.Instance.Points);
		Assert.Equal(100, GameManager.Instance.PointDemEnemy);
		Play.Frames(50);
		Assert.Null(Play.Find("E04a"));
		// After E04a is gone, the second walker is moving toward +x.
		Assert.Equal(1f, Play.Get<AISimpleWalk>("E04b")._direction.x);
	}

	[Fact]
	public void E05DivesWhenThePlayerComesInRangeAndIsGoneAfterAStomp()
	{
		Play.File("enemy-e05.scene");
		Play.Frames(25);
		EnemyE05 flyer = Play.Get<EnemyE05>("E05a");
		Assert.True(flyer.attack);
		// The dive is a fixed (-4, -4) velocity, while E05b, out of range, is still idle.
		Assert.Equal(new Vector2(-4f, -4f), flyer.GetComponent<Rigidbody2D>().velocity);
		Assert.True(Play.Get<EnemyE05>("E05b").idle);
		Play.Frames(11);
		Assert.Equal(1, Player.Health);
		Play.Frames(24);
		Assert.True(flyer.idle);
		// After the hit on the player, the flyer is back in idle, rising with y velocity 1.
		Assert.Equal(1f, flyer.GetComponent<Rigidbody2D>().velocity.y);
		Play.Frames(20);
		Assert.Equal(200, GameManager.Instance.Points);
		Play.Frames(105);
		Assert.Null(Play.Find("E05a"));
		Assert.DoesNotContain("ERROR", Play.Log.ToString());
		Play.Frames(55);
		Vector2 dive = Play.Get<Rigidbody2D>("E05b").velocity;
		Assert.True(Play.Get<EnemyE05>("E05b").attack);
		// E05b's dive is checked only within -5 to -3 on each axis, since its aim depends on where
		// the player is.
		Assert.InRange(dive.x, -5f, -3f);
		Assert.InRange(dive.y, -5f, -3f);
	}

	[Fact]
	public void E06SeesThePlayerLightsItsFuseAndBlowsUpTakingTheE04WithIt()
	{
		Play.File("enemy-e06.scene");
		Play.Frames(45);
		EnemyE06 bomb = Play.Get<EnemyE06>("E06a");
		Assert.True(bomb.EnemyState.Dying);
		Assert.NotNull(Play.Find("HoldA"));
		// A lit E06 moves to layer 10 by frame 45; the check pins that number.
		Assert.Equal(10, bomb.gameObject.layer);
		Play.Frames(15);
		Assert.True(Play.Get<EnemyE06>("E06b").EnemyState.Idle);
		Play.Frames(85);
		Assert.True(bomb.EnemyState.Blow);
		Assert.NotNull(Play.Find("BoomA"));
		// The blast at frame 145 (45 + 15 + 85) also kills the nearby E04; 30 frames later E06a is
		// gone, with 50 points and the player's health at 2.
		Assert.True(Play.Get<EnemyE04>("E04").EnemyState.Die1);
		Play.Frames(30);
		Assert.Null(Play.Find("E06a"));
		Assert.Equal(50, GameManager.Instance.Points);
		Assert.Equal(2, Player.Health);
	}

	[Fact]
	public void AStompedE06IsCarriedAndThrownAndBlowsUpWhereItLands()
	{
		Play.Objects("enemy-e06.scene");
		Play.Frames(5);
		EnemyE06 bomb = Play.Get<EnemyE06>("E06b");
		// Dropped 1.7 above E06b to stomp it, then placed at (-0.6, 0.4) from it so HoldUp picks
		// it up.
		Player.transform.position = bomb.transform.position + new Vector3(0f, 1.7f, 0f);
		Play.Frames(10);
		Assert.True(bomb.EnemyState.Dying);
		Play.Frames(40);
		Player.transform.position = bomb.transform.position + new Vector3(-0.6f, 0.4f, 0f);
		Play.Frames(5);
		Player.HoldUp(true);
		Play.Frames(5);
		// While held, the bomb is parented to the player's transform; HoldDown then throws it.
		Assert.Same(Player.transform, bomb.transform.parent);
		Player.HoldDown(true);
		Play.Frames(37);
		Assert.True(bomb.EnemyState.Blow);
		Assert.True(bomb.EnemyState.Dying, "it blew on landing, before its fuse ran out");
		// It blew where it landed, more than 1 to the right of the player.
		Assert.True(bomb.transform.position.x > Player.transform.position.x + 1f);
		Play.Frames(30);
		Assert.Null(Play.Find("E06b"));
	}

	[Fact]
	public void FireLightsAnE06sFuseInsteadOfKillingIt()
	{
		Play.Objects("enemy-e06.scene");
		Play.Frames(5);
		Player.status = 2;
		Player.Shotting();
		Play.Frames(15);
		EnemyE06 bomb = Play.Get<EnemyE06>("E06a");
		// The fire shot lights the fuse (Dying) and turns ranger off, with no kill and no points.
		Assert.False(bomb.aiSimpleWalk.ranger);
		Assert.True(bomb.EnemyState.Dying);
		Assert.False(bomb.EnemyState.Die1);
		Assert.Equal(0, GameManager.Instance.Points);
	}

	[Fact]
	public void E07DigsUnderTheGroundComesUpToWalkAndIsSquashedWhenStomped()
	{
		Play.File("enemy-e07.scene");
		Play.Frames(20);
		EnemyE07 digger = Play.Get<EnemyE07>("E07a");
		Assert.True(digger.EnemyState.WalkDigging);
		// Underground the digger is on layer 0 and once up on layer 12; the checks pin those
		// numbers at frames 20 and 60.
		Assert.Equal(0, digger.gameObject.layer);
		Assert.True(digger.transform.position.x < 4.5f);
		Play.Frames(40);
		Assert.True(digger.EnemyState.DigUp);
		Assert.Equal(12, digger.gameObject.layer);
		Play.Frames(40);
		Assert.True(Play.Get<EnemyE07>("E07b").EnemyState.Walk);
		Play.Frames(40);
		Assert.Equal(100, GameManager.Instance.Points);
		Assert.Equal(0.3f, digger.transform.localScale.y, 2);
		Play.Frames(30);
		// E07b starts digging down at frame 150 and is walking underground again by 170.
		Assert.True(Play.Get<EnemyE07>("E07b").EnemyState.DigDown);
		Play.Frames(20);
		Assert.Null(Play.Find("E07a"));
		Assert.True(Play.Get<EnemyE07>("E07b").EnemyState.WalkDigging);
	}

	[Fact]
	public void AnE07UnderTheGroundIgnoresFireButOnceUpAShotKillsIt()
	{
		Play.Objects("enemy-e07.scene");
		Play.Frames(5);
		Player.status = 2;
		Player.Shotting();
		Play.Frames(30);
		EnemyE07 digger = Play.Get<EnemyE07>("E07a");
		// At frame 35 no Fireball is left and the digger lives, so the shot passed it underground;
		// the second shot, at frame 65, kills it for 50 points.
		Assert.Null(Play.Find("Fireball(Clone)"));
		Assert.False(digger.EnemyState.Die1);
		Play.Frames(30);
		Player.Shotting();
		Play.Frames(10);
		Assert.True(digger.EnemyState.Die1);
		Assert.Equal(50, GameManager.Instance.Points);
	}

	[Fact]
	public void E07BHidesThenTurnsToThePlayerAndThrowsFire()
	{
		Play.File("enemy-e07b.scene");
		Play.Frames(20);
		EnemyE07B thrower = Play.Get<EnemyE07B>("E07Ba");
		Assert.True(thrower.EnemyState.Idle);
		Assert.Equal(10, thrower.gameObject.layer);
		Assert.Equal(1f, thrower.transform.localScale.x);
		// x scale ±1 sets facing: E07Ba at 1, E07Bb at -1.
		Assert.Equal(-1f, Play.Get<EnemyE07B>("E07Bb").transform.localScale.x);
		Play.Frames(332);
		// ThrowReady at frame 352 (20 + 332) on layer 12, Throw by 376 with a Thrower clone,
		// Fireball out by 390.
		Assert.True(thrower.EnemyState.ThrowReady);
		Assert.Equal(12, thrower.gameObject.layer);
		Play.Frames(24);
		Assert.True(thrower.EnemyState.Throw);
		Assert.NotNull(Play.Find("Thrower(Clone)"));
		Play.Frames(14);
		Assert.NotNull(Play.Find("Fireball(Clone)"));
		Play.Frames(30);
		Assert.Equal(1, Player.Health);
		Play.Frames(20);
		Assert.True(thrower.EnemyState.Idle);
		Play.Frames(40);
		Assert.Null(Play.Find("Fireball(Clone)"));
	}

	[Fact]
	public void AFrozenE07BIsCarriedAndThrownAndKillsTheEnemyItHits()
	{
		Play.Objects("enemy-e07b.scene");
		Play.Frames(5);
		Player.status = 4;
		Player.Shotting();
		Play.Frames(20);
		EnemyE07B thrower = Play.Get<EnemyE07B>("E07Ba");
		// The first ice shot, at frame 5, bursts on the hidden thrower; the second, at frame 345,
		// freezes it once it is up.
		Assert.Equal("FireDie", Play.Get<tk2dSpriteAnimator>("Iceball(Clone)").CurrentClip);
		Assert.False(thrower.EnemyState.Frozen, "hidden: the ice shot bursts on it and does nothing");
		Play.Frames(320);
		Player.Shotting();
		Play.Frames(40);
		Assert.True(thrower.EnemyState.Frozen);
		// A frozen thrower has no EnemyE07 component.
		Assert.Null(thrower.GetComponent<EnemyE07>());
		// The player is placed at x 3.4, picks the thrower up and throws it within 4 frames; 30
		// frames later the target E04 and the thrower are both dead, for 100 points.
		Player.transform.position = new Vector3(3.4f, -0.1f, 0f);
		Play.Frames(2);
		Player.HoldUp(true);
		Play.Frames(2);
		Player.HoldDown(true);
		Play.Frames(30);
		Assert.True(Play.Get<EnemyE04>("Target").EnemyState.Die1);
		Assert.True(thrower.EnemyState.Die1);
		Assert.Equal(100, GameManager.Instance.Points);
		Assert.DoesNotContain("ERROR", Play.Log.ToString());
	}

	[Fact]
	public void E08BIdlesThenFiresAndDiesOfAStomp()
	{
		Play.File("enemy-e08b.scene");
		Play.Frames(2);
		EnemyE08B enemy = Play.Get<EnemyE08B>("E08B");
		Assert.True(enemy.EnemyState.Idle);
		Assert.Null(Play.Find("Shot(Clone)"));
		Play.Frames(53);
		// Fires at frame 55 and is dead of a stomp by 70, playing its Die clip.
		Assert.True(enemy.EnemyState.Attack);
		Assert.NotNull(Play.Find("Shot(Clone)"));
		Play.Frames(15);
		Assert.True(enemy.EnemyState.Die);
		Assert.Equal("Die", Play.Get<tk2dSpriteAnimator>("E08B").CurrentClip);
	}

	[Fact]
	public void E08CShootsIceThatFreezesThePlayerAndE08IceLeavesItsShotInPlace()
	{
		Play.File("enemy-e08c.scene");
		Play.Frames(70);
		EnemyE08C shooter = Play.Get<EnemyE08C>("E08C");
		Assert.True(shooter.EnemyState.Idle);
		Play.Frames(8);
		Assert.True(shooter.EnemyState.Attack);
		// IceShot is at x 4.13 in the played run, and E08 Ice's IceShotB stays put at the mirrored
		// (-4.13, -0.5, 0).
		Assert.Equal(4.13f, Play.Find("IceShot(Clone)").transform.position.x, 2);
		Play.Frames(52);
		Assert.True(Player.BehaviorState.Frozen);
		Assert.NotNull(Play.Find("IceCube(Clone)"));
		Assert.Null(Play.Find("IceShot(Clone)"));
		Play.Frames(10);
		Assert.True(shooter.EnemyState.Idle);
		Play.Frames(160);
		Assert.Equal(new Vector3(-4.13f, -0.5f, 0f), Play.Find("IceShotB(Clone)").transform.position);
	}

	[Fact]
	public void AnIceShotThatMissesBurstsOnAWall()
	{
		Play.Objects("enemy-e08c.scene");
		Play.Frames(90);
		// The player is moved to x -8 at frame 90, out of the shot's path; by 155 the shot is
		// bursting (FireDie) between x -2.3 and -1.5, it is gone 20 frames later, and the player
		// is not frozen.
		Player.transform.position = new Vector3(-8f, -0.1f, 0f);
		Play.Frames(65);
		Assert.Equal("FireDie", Play.Get<tk2dSpriteAnimator>("IceShot(Clone)").CurrentClip);
		Assert.InRange(Play.Find("IceShot(Clone)").transform.position.x, -2.3f, -1.5f);
		Play.Frames(20);
		Assert.Null(Play.Find("IceShot(Clone)"));
		Assert.False(Player.BehaviorState.Frozen);
	}
}
