/*
 * Plays the shell enemies through a scene and checks the states they go through. A stomp puts a
 * shell to sleep and then sends it spinning. A stomp on a spinning shell stops it. A shell held
 * with up pressed is thrown straight up. An ice shot turns a spinning shell into a frozen slider
 * that breaks on a wall. Each check comes after a fixed number of frames, so any change to an
 * enemy's timing or speed moves the frame where the checked state holds.
 */
using UnityEngine;
using Xunit;

// J-enemy-common, the shell rules (Enemy1, E01): kicked spin, stopped spin, thrown up, frozen while spinning
public class EnemyShellTests
{
	static MainCharacter Player { get { return Play.Get<MainCharacter>("Player"); } }

	[Fact]
	public void AStompKicksASleepingShellSpinningAndAStompOnTheSpinStopsIt()
	{
		Play.Objects("enemy-enemy1.scene");
		Play.Frames(1);
		Enemy1 shell = Play.Get<Enemy1>("Shell");
		// Dropped from 1.5 above, the player lands on the shell and is not moved again. The test
		// expects sleep within 10 frames and spinning 70 frames after that.
		Player.transform.position = shell.transform.position + new Vector3(0f, 1.5f, 0f);
		Play.Frames(10);
		Assert.True(shell.EnemyState.Sleep);
		Play.Frames(70);
		Assert.True(shell.EnemyState.Spin);
		Assert.Equal(12, shell.gameObject.layer);
		float x = shell.transform.position.x;
		Play.Frames(10);
		Assert.True(shell.transform.position.x < x - 0.5f, "spins away");
		Player.transform.position = shell.transform.position + new Vector3(-0.3f, 1f, 0f);
		Play.Frames(3);
		Assert.True(shell.EnemyState.Sleep);
		x = shell.transform.position.x;
		Play.Frames(20);
		// Rounded to two decimal places, x does not change in the 20 frames after the second
		// stomp, so the shell has stopped and not just slowed.
		Assert.Equal(x, shell.transform.position.x, 2);
	}

	[Fact]
	public void PressingUpWhileHoldingAShellThrowsItStraightUp()
	{
		Play.Objects("enemy-enemy1.scene");
		Play.Frames(5);
		Enemy1 shell = Play.Get<Enemy1>("Sleeper");
		Player.transform.position = new Vector3(39.6f, -0.1f, 0f);
		Play.Frames(2);
		Player.HoldUp(true);
		Player.SetVerticalMove(1f);
		Play.Frames(2);
		Assert.Equal(Player.transform, shell.transform.parent);
		Player.HoldDown(true);
		Play.Frames(15);
		Assert.Null(shell.transform.parent);
		Assert.True(shell.transform.position.y > 1.5f, "up");
		// After the release x is still 39.6 to one decimal, so the throw goes straight up with no
		// drift to the side.
		Assert.Equal(39.6f, shell.transform.position.x, 1);
	}

	[Fact]
	public void AnIceShotOnASpinningShellSlidesItFrozenIntoTheWallWhereItBreaks()
	{
		Play.File("enemy-e01.scene");
		// A wall 1 wide and 4 tall, centred at x = -5 so it spans -5.5 to -4.5, gives the frozen
		// shell something to break against.
		GameObject wall = new GameObject("Wall");
		wall.layer = 8;
		wall.AddComponent<BoxCollider2D>().size = new Vector2(1f, 4f);
		wall.transform.position = new Vector3(-5f, 1f, 0f);
		Play.Frames(192);
		EnemyE01 shell = Play.Get<EnemyE01>("Flyer");
		Assert.True(shell.EnemyState.Spin);
		Player.status = 4;
		Player.transform.position = new Vector3(-2.5f, -0.1f, 0f);
		Player._controller.SetForce(Vector2.zero);
		Play.Frames(1);
		Player.Shotting();
		Play.Frames(10);
		Assert.True(shell.EnemyState.FrozenRun);
		Assert.NotNull(Play.Find("CubeIceRun(Clone)"));
		Play.Frames(30);
		Assert.True(shell.EnemyState.Die1);
		Assert.Equal("SmallCubeDie", Play.Get<tk2dSpriteAnimator>("CubeIceRun(Clone)").CurrentClip);
		Assert.Equal(50, GameManager.Instance.Points);
	}

	[Theory]
	[InlineData("enemy-e01bullet.scene")]
	[InlineData("enemy-e03bullet.scene")]
	public void ABulletShellStompedToTheGroundTurnsRoundAtAnotherEnemy(string scene)
	{
		Play.Objects(scene);
		Play.Frames(1);
		Transform bullet = Play.Find("Bullet").transform;
		Player.transform.position = bullet.position + new Vector3(0f, 1.5f, 0f);
		Play.Frames(10);
		// After the stomp the player is sent to x = 10 and the victim is set 1.2 left of the
		// bullet and 0.1 lower. Forty frames later the bullet must rest at y = -0.5 facing +1 and
		// the victim must face -1, so each has turned away from the other.
		Player.transform.position = new Vector3(10f, 0f, 0f);
		Play.Find("Victim").transform.position = bullet.position + new Vector3(-1.2f, -0.1f, 0f);
		Play.Frames(40);
		Assert.Equal(-0.5f, bullet.position.y, 2);
		Assert.Equal(1f, Play.Get<AISimpleWalk>("Bullet")._direction.x);
		Assert.Equal(-1f, Play.Get<AISimpleWalk>("Victim")._direction.x);
	}
}
