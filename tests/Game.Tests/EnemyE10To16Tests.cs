/*
 * Plays enemy scenes frame by frame and checks enemy state flags, animation clips, positions,
 * layers and the player's health at fixed frame counts. Each test loads a scene through Play and
 * alternates Play.Frames with asserts. The frame counts add up, so each assert depends on every
 * Play.Frames call before it in the same test. The helpers go through Play: Player and Pos look
 * objects up by name, Stomp and Face move or turn the player, and Count tallies objects by
 * renaming them. Some tests set state directly (Frozen, status, SetHold, a new brick, a spliced
 * scene) to reach a case without playing up to it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyE10To16Tests
{
	/// <summary>
	/// Looked up again on every use, so it always refers to the "Player" object of the scene loaded
	/// at that moment.
	/// </summary>
	static MainCharacter Player { get { return Play.Get<MainCharacter>("Player"); } }

	static Vector3 Pos(string name)
	{
		return Play.Find(name).transform.position;
	}

	static string Clip(string name)
	{
		return Play.Get<tk2dSpriteAnimator>(name).CurrentClip;
	}

	// drops the player from just above the enemy's head, as a jump would end
	static void Stomp(string enemy)
	{
		Player.transform.position = Pos(enemy) + new Vector3(0f, 1.5f, 0f);
		// A negative vertical force sends the player down onto the enemy; the tests wait 10 frames
		// before checking the result.
		Player._controller.SetVerticalForce(-5f);
	}

	// turns the player to one side, as a short press of the pad does
	static void Face(float side)
	{
		Player.SetHorizontalMove(side);
		Play.Frames(1);
		// Zeroing the move after one frame keeps the turn from becoming a walk.
		Player.SetHorizontalMove(0f);
	}

	// how many live objects bear the name (each one found is renamed)
	static int Count(string name)
	{
		int n = 0;
		// The loop ends only when Find returns null, so counted objects can no longer be found
		// under their old name; after Count("Fireball(Clone)") below, no fireball answers to that
		// name.
		for (GameObject go = Play.Find(name); go != null; go = Play.Find(name)) {
			go.name = "counted";
			n++;
		}
		return n;
	}

	[Fact]
	public void E10IdlesFourSecondsThenThrowsFireballsAtThePlayerAndAgain()
	{
		Play.File("enemy-e10.scene");
		// Cumulative trace: at frame 200 E10 is idle with no fireball; at 225 it plays Attack with
		// four fireballs; at 290 the player is down to 2 health and E10 is idle; at 480 it attacks
		// again.
		Play.Frames(200);
		Assert.True(Play.Get<EnemyE10>("E10").idle);
		Assert.Null(Play.Find("Fireball(Clone)"));
		Play.Frames(25);
		Assert.Equal("Attack", Clip("E10"));
		Assert.Equal(4, Count("Fireball(Clone)"));
		Play.Frames(65);
		Assert.Equal(2, Player.Health);
		Assert.True(Play.Get<EnemyE10>("E10").idle);
		Play.Frames(190);
		Assert.True(Play.Get<EnemyE10>("E10").attack);
	}

	[Fact]
	public void E11RestsThenHopsTowardsThePlayerAndHurtsHim()
	{
		Play.File("enemy-e11.scene");
		Play.Frames(90);
		Assert.Equal(new Vector3(3.2f, -0.5f, 0f), Pos("E11"));
		// At frame 120 E11 is attacking and above y 0.5; at 200 it is idle back on y -0.5, between
		// x 1.5 and 2; at 290 the player is at 1 health.
		Play.Frames(30);
		Assert.True(Play.Get<EnemyE11>("E11").EnemyState.Attack);
		Assert.True(Pos("E11").y > 0.5f, "in the air");
		Play.Frames(80);
		Assert.True(Play.Get<EnemyE11>("E11").EnemyState.Idle);
		Assert.Equal(-0.5f, Pos("E11").y, 2);
		Assert.InRange(Pos("E11").x, 1.5f, 2f);
		Play.Frames(90);
		Assert.Equal(1, Player.Health);
	}

	[Fact]
	public void E12CrawlsRoundTheBlock()
	{
		Play.File("enemy-e12.scene");
		float[] angles = { 90f, 180f, 270f, 0f };
		// Parallel to angles: entry i is the expected x,y after 80·(i+1) frames, e.g. frame 160
		// gives (4.8, 1.58) at 180°.
		float[][] at = { new[] { 3.08f, 3.06f }, new[] { 4.8f, 1.58f }, new[] { 6.92f, 2.66f }, new[] { 5.48f, 4.42f } };
		Play.Frames(80);
		for (int i = 0; i < 4; i++) {
			Transform e12 = Play.Find("E12").transform;
			Assert.Equal(at[i][0], e12.position.x, 1);
			Assert.Equal(at[i][1], e12.position.y, 1);
			// Folds the angle into 0..360 and compares it to whole degrees, so a reading of 90.3
			// passes for 90.
			Assert.Equal(angles[i], (e12.rotation.eulerAngles.z + 360f) % 360f, 0);
			Play.Frames(80);
		}
	}

	[Fact]
	public void E13DriftsStopsNearThePlayerThenSwoopsThroughHim()
	{
		Play.File("enemy-e13.scene");
		Play.Frames(90);
		Assert.True(Pos("E13").x < 4f, "drifts left");
		Play.Frames(50);
		// Sampled at frame 140 and compared 5 frames later to two decimals, which shows E13
		// holding still before the swoop.
		float x = Pos("E13").x;
		Play.Frames(5);
		Assert.Equal(x, Pos("E13").x, 2);
		Play.Frames(25);
		Assert.True(Play.Get<EnemyE13>("E13").attack);
		Assert.True(Pos("E13").y < 0.5f, "swoops down");
		Play.Frames(20);
		Assert.Equal(1, Player.Health);
		Play.Frames(110);
		Assert.True(Play.Get<EnemyE13>("E13").idle);
		Assert.InRange(Pos("E13").y, 2.4f, 2.7f);
	}

	[Fact]
	public void E14BobsAndShootsAtThePlayerEveryTwoSeconds()
	{
		Play.File("enemy-e14.scene");
		Play.Frames(25);
		Assert.True(Pos("E14").y > 1.5f, "bobs up");
		Play.Frames(35);
		Assert.True(Play.Get<EnemyE14>("E14").EnemyState.Attack);
		// The shot's velocity must equal (-4, -1) exactly.
		Assert.Equal(new Vector2(-4f, -1f), Play.Get<FireEnemyE14>("Shot(Clone)").velocity);
		Play.Frames(58);
		Assert.Equal("Die", Clip("Shot(Clone)"));
		Assert.Equal(1, Player.Health);
		Play.Frames(52);
		Assert.NotNull(Play.Find("Shot(Clone)"));
		// an ice shot's hit, then a second one soon after the first has thawed
		EnemyE14 e14 = Play.Get<EnemyE14>("E14");
		e14.EnemyState.Frozen = true;
		Play.Frames(370);
		Assert.False(e14.EnemyState.Frozen);
		e14.EnemyState.Frozen = true;
		// Sixty frames are far fewer than the 370 that thawed the first freeze, so a still-frozen
		// E14 shows that the second freeze keeps its full length.
		Play.Frames(60);
		Assert.True(e14.EnemyState.Frozen, "the second freeze lasts too");
	}

	[Fact]
	public void E15DigsUpThrowsThreeArcsAndDigsDownUntilThePlayerFacesIt()
	{
		Play.File("enemy-e15.scene");
		// Trace: Dig Up at frame 10, Throw with three arcs at 30, Dig Down at 65, throwFire at
		// 100, player at 1 health at 140, idle on layer 10 at 300.
		Play.Frames(10);
		Assert.Equal("Dig Up", Clip("E15"));
		Play.Frames(20);
		Assert.Equal("Throw", Clip("E15"));
		Assert.Equal(3, Count("Arc(Clone)"));
		Play.Frames(35);
		Assert.Equal("Dig Down", Clip("E15"));
		Play.Frames(35);
		Assert.True(Play.Get<EnemyE15>("E15").throwFire);
		Play.Frames(40);
		Assert.Equal(1, Player.Health);
		Play.Frames(160);
		Assert.True(Play.Get<EnemyE15>("E15").idle);
		Assert.Equal(10, Play.Find("E15").layer);
	}

	[Fact]
	public void E16FiresAtThePlayerAndASleeperWakesUpAfterEightSeconds()
	{
		Play.File("enemy-e16.scene");
		// The Sleeper in this scene sleeps at frame 20, plays Wake Up at 420 and Full Wake Up at
		// 480, and at 540 is idle with Heath 2 on layer 12.
		Play.Frames(20);
		Assert.True(Play.Get<EnemyE16>("E16").attack);
		Assert.Equal("Sleep", Clip("Sleeper"));
		Play.Frames(40);
		Assert.True(Play.Get<EnemyE16>("E16").idle);
		Assert.True(Pos("Shot(Clone)").x < 3f, "the shot flies at the player");
		Play.Frames(50);
		Assert.Equal(2, Player.Health);
		Play.Frames(310);
		Assert.Equal("Wake Up", Clip("Sleeper"));
		Play.Frames(60);
		Assert.Equal("Full Wake Up", Clip("Sleeper"));
		Play.Frames(60);
		EnemyE16 sleeper = Play.Get<EnemyE16>("Sleeper");
		Assert.True(sleeper.idle);
		Assert.Equal(2, sleeper.Heath);
		Assert.Equal(12, sleeper.gameObject.layer);
	}

	[Fact]
	public void E16BulletFliesUntilStompedThenWalksAndFires()
	{
		Play.File("enemy-e16bullet.scene");
		// Trace: at frame 40 the bullet is at y 1.1; at 60 its Heath is 2; at 150 it is idle at y
		// -0.5; at 265 it attacks; at 290 the player is at 1 health.
		Play.Frames(40);
		Assert.Equal(1.1f, Pos("Bullet").y, 2);
		Assert.Equal("Idle Bullet", Clip("Bullet"));
		Play.Frames(20);
		Assert.Equal(2, Play.Get<EnemyE16IdleBullet>("Bullet").Heath);
		Play.Frames(90);
		Assert.Equal(-0.5f, Pos("Bullet").y, 2);
		Assert.True(Play.Get<EnemyE16IdleBullet>("Bullet").idle);
		Play.Frames(115);
		Assert.True(Play.Get<EnemyE16IdleBullet>("Bullet").attack);
		Play.Frames(25);
		Assert.Equal(1, Player.Health);
	}

	[Fact]
	public void StompsPutE16ToSleepThenSetItSpinningAndBackToSleep()
	{
		Play.Objects("enemy-e16.scene");
		Play.Frames(5);
		EnemyE16 e16 = Play.Get<EnemyE16>("E16");
		// The first stomp leaves E16 asleep with Heath 1 on layer 10, and its x stays put to three
		// decimals for the next 40 frames.
		Stomp("E16");
		Play.Frames(10);
		Assert.True(e16.sleep);
		Assert.Equal(1, e16.Heath);
		Assert.Equal(10, e16.gameObject.layer);
		float x = Pos("E16").x;
		Play.Frames(40);
		Assert.Equal(x, Pos("E16").x, 3);
		// A second stomp sets it spinning, which moves it more than 0.5 in 10 frames, and a third
		// puts it back to sleep.
		Stomp("E16");
		Play.Frames(10);
		Assert.True(e16.EnemyState.Spin);
		x = Pos("E16").x;
		Play.Frames(10);
		Assert.True(System.Math.Abs(Pos("E16").x - x) > 0.5f, "spins along");
		Play.Frames(30);
		Stomp("E16");
		Play.Frames(10);
		Assert.True(e16.sleep);
	}

	[Fact]
	public void E16ShrugsOffFireballsAndIceFreezesItOnlyAwake()
	{
		Play.Objects("enemy-e16.scene");
		Play.Frames(5);
		// A shot with the starting status leaves E16 tagged "Enemy" and not dead; after status is
		// set to 4 the next shot leaves it Frozen.
		Player.Shotting();
		Play.Frames(25);
		Assert.Equal("Enemy", Play.Find("E16").tag);
		Assert.False(Play.Get<EnemyE16>("E16").EnemyState.Die1);
		Player.status = 4;
		Player.Shotting();
		Play.Frames(25);
		Assert.True(Play.Get<EnemyE16>("E16").EnemyState.Frozen);
		// Turning left aims the third shot at the Sleeper, which stays unfrozen and asleep.
		Face(-1f);
		Player.Shotting();
		Play.Frames(45);
		Assert.False(Play.Get<EnemyE16>("Sleeper").EnemyState.Frozen);
		Assert.True(Play.Get<EnemyE16>("Sleeper").sleep);
	}

	[Fact]
	public void AFireballPassesE15UndergroundButKillsItOutOfTheGround()
	{
		Play.Objects("enemy-e15.scene");
		// The first shot, with E15 underground, leaves it idle and alive; facing right brings it
		// up (digUp) within 20 frames.
		Player.status = 2;
		Face(-1f);
		Play.Frames(5);
		Player.Shotting();
		Play.Frames(60);
		EnemyE15 e15 = Play.Get<EnemyE15>("E15");
		Assert.True(e15.idle);
		Assert.False(e15.EnemyState.Die1);
		Face(1f);
		Play.Frames(20);
		Assert.True(e15.digUp);
		Face(-1f);
		Player.Shotting();
		Play.Frames(1);
		// Turning back right one frame after firing, as the earlier Face(1f) did, has E15 out of
		// the ground when the shot reaches it, so it dies and scores 50.
		Face(1f);
		Play.Frames(40);
		Assert.True(e15.EnemyState.Die1);
		Assert.Equal(50, GameManager.Instance.Points);
	}

	[Fact]
	public void AThrownFrozenE16BulletKillsTheEnemyItHits()
	{
		// the bullet's scene with the fire thrower of enemy-e10.scene beside it
		string[] bullet = File.ReadAllLines(Path.Combine(Play.Scenes, "enemy-e16bullet.scene"));
		string[] e10 = File.ReadAllLines(Path.Combine(Play.Scenes, "enemy-e10.scene"));
		// Keeps every bullet-scene line except those starting with "at ", then appends the
		// enemy-e10 lines from "object E10 " up to, but not including, "object Points".
		Play.Start(string.Join("\n", bullet.Where(l => !l.StartsWith("at ")).Concat(
			e10.SkipWhile(l => !l.StartsWith("object E10 ")).TakeWhile(l => !l.StartsWith("object Points")))));
		Play.Frames(5);
		EnemyE16IdleBullet thrown = Play.Get<EnemyE16IdleBullet>("Bullet");
		thrown.EnemyState.Frozen = true;
		// Frozen and held, the bullet is then moved to (4, 0, 0); two frames later E10 must be
		// dead with no "ERROR" in the log.
		thrown.SetHold(true);
		thrown.transform.position = new Vector3(4f, 0f, 0f);
		Play.Frames(2);
		Assert.True(Play.Get<EnemyE10>("E10").EnemyState.Die1);
		Assert.DoesNotContain("ERROR", Play.Log.ToString());
	}

	[Fact]
	public void AnE16ShotStopsAtABrick()
	{
		Play.Objects("enemy-e16.scene");
		GameObject brick = new GameObject("Brick");
		brick.tag = "Brick";
		brick.AddComponent<BoxCollider2D>().isTrigger = true;
		// A trigger collider tagged "Brick" at x 2 sits between E16 and the player. The shot
		// exists at frame 60 and is gone by frame 100 with the player still at 3 health.
		brick.transform.position = new Vector3(2f, -0.3f, 0f);
		Play.Frames(60);
		Assert.NotNull(Play.Find("Shot(Clone)"));
		Play.Frames(40);
		Assert.Null(Play.Find("Shot(Clone)"));
		Assert.Equal(3, Player.Health);
	}
}
