/*
 * Plays hazard and spawner scenes (lava bubbles, E18, snakes, fish, spawn points and thrown bombs)
 * and checks positions, clips, flags, layers, points and the player's health at cumulative frame
 * counts. Play loads the scene and advances frames, and the asserts read objects back by name.
 * Count tallies clones by renaming them, and the new names stay, so later finds in the same test
 * see only objects created since. Level starts a scene whose text has one setting replaced, and
 * LookAway moves the main camera away from the scene or back to it.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class HazardEnemyTests
{
	static MainCharacter Player { get { return Play.Get<MainCharacter>("Player"); } }

	// how many live objects bear the name (each one found is renamed so the next search finds another)
	static int Count(string name)
	{
		int n = 0;
		for (GameObject go = Play.Find(name); go != null; go = Play.Find(name)) {
			// The appended suffix gives each counted object a fresh name, so a later search can
			// still find the counted objects under "name counted".
			go.name = name + " counted";
			n++;
		}
		return n;
	}

	// a scene's objects with one Inspector value changed, for a test that plays them itself
	static void Level(string scene, string from, string to)
	{
		// Lines starting with "at " are dropped. Replace changes every occurrence of from, and
		// when from is absent the scene starts unchanged.
		string[] lines = Array.FindAll(File.ReadAllLines(Path.Combine(Play.Scenes, scene)), l => !l.StartsWith("at "));
		Play.Start(string.Join("\n", lines).Replace(from, to));
	}

	static void LookAway(bool away)
	{
		// x 100 takes the camera far from the positions these scenes use; x 4 puts it back.
		Camera.main.transform.position = new Vector3(away ? 100f : 4f, 2f, -10f);
	}

	[Fact]
	public void LavaBubblesJumpAndOneShotDownFallsAndIsGone()
	{
		Play.File("enemy-e17.scene");
		// Trace: Lava1 is above y 1.5 at frame 40, flipped to scale y -1 at 80, and back at y 0
		// with scale 1 at 110; it plays Die and is non-kinematic at 140 and is gone at 240, while
		// Lava2 keeps jumping.
		Play.Frames(40);
		Assert.True(Play.Find("Lava1").transform.position.y > 1.5f, "jumps up out of the lava");
		Assert.Equal(1f, Play.Find("Lava1").transform.localScale.y);
		Play.Frames(40);
		Assert.Equal(-1f, Play.Find("Lava1").transform.localScale.y);
		Play.Frames(30);
		Assert.Equal(0f, Play.Find("Lava1").transform.position.y);
		Assert.Equal(1f, Play.Find("Lava1").transform.localScale.y);
		Play.Frames(30);
		Assert.Equal("Die", Play.Get<tk2dSpriteAnimator>("Lava1").CurrentClip);
		Assert.False(Play.Get<Rigidbody2D>("Lava1").isKinematic);
		Play.Frames(100);
		Assert.Null(Play.Find("Lava1"));
		Assert.True(Play.Find("Lava2").transform.position.y > -2f, "the other one goes on jumping");
	}

	[Fact]
	public void E18WaitsThenDartsIntoTheWallAndOneShotOverAPitScoresAndIsGone()
	{
		Play.File("enemy-e18.scene");
		// By frame 40 Fish1 attacks rotated to 270°, and Fish2 is dead with 50 points and a Points
		// clone; Fish2 is gone at 80 and Fish1 at 200.
		Play.Frames(40);
		Assert.Equal("Attack", Play.Get<tk2dSpriteAnimator>("Fish1").CurrentClip);
		Assert.Equal(270f, Play.Find("Fish1").transform.rotation.eulerAngles.z, 1);
		Assert.True(Play.Get<EnemyE18>("Fish2").EnemyState.Die1);
		Assert.Equal(50, GameManager.Instance.Points);
		Assert.NotNull(Play.Find("Points(Clone)"));
		Play.Frames(40);
		Assert.Null(Play.Find("Fish2"));
		Assert.DoesNotContain("ERROR", Play.Log.ToString());
		Play.Frames(120);
		Assert.Null(Play.Find("Fish1"));
	}

	[Fact]
	public void SnakesRiseAndSinkSpitFireDieToAFireballAndComeOutOfTheirPipes()
	{
		Play.File("snake.scene");
		// At frame 40 Snake1 sits at y 1.0 asleep and SideSnake is past x 11; at 100 the player is
		// at 2 health, Snake2 is gone and SnakeDie shows; the pipe clone appears by 156; at 200
		// both snakes are back and the player is at 1 health.
		Play.Frames(40);
		Assert.Equal(1.0f, Play.Find("Snake1").transform.position.y, 1);
		Assert.True(Play.Get<Snake>("Snake1").Sleep);
		Assert.True(Play.Find("SideSnake").transform.position.x > 11f, "slides out of its wall pipe");
		Play.Frames(60);
		Assert.Equal(2, Player.Health);
		Assert.Equal("FireDie", Play.Get<tk2dSpriteAnimator>("SnakeShot(Clone)").CurrentClip);
		Assert.Null(Play.Find("Snake2"));
		Assert.NotNull(Play.Find("SnakeDie(Clone)"));
		Play.Frames(56);
		Assert.NotNull(Play.Find("PipeSnakeSnake(Clone)"));
		Play.Frames(44);
		Assert.Equal(-0.5f, Play.Find("Snake1").transform.position.y, 2);
		Assert.Equal(10f, Play.Find("SideSnake").transform.position.x, 1);
		Assert.Equal(1, Player.Health);
	}

	[Fact]
	public void FishJumpAtThePlayerOneIsShotAndGone()
	{
		Play.File("fish.scene");
		Play.Frames(30);
		FishFly fish = Play.Get<FishFly>("Fish(Clone)");
		Assert.InRange(fish.DistanceJumpX, -4f, -3f);
		Play.Frames(10);
		Assert.True(Play.Get<FishRunFly>("Swimmer").Die);
		Assert.Equal("Die", Play.Get<tk2dSpriteAnimator>("Swimmer").CurrentClip);
		Play.Frames(5);
		Assert.True(Play.Find("Jumper").transform.position.y > 1f, "leaps at the player");
		Play.Frames(75);
		Assert.Null(Play.Find("Swimmer"));
		// Unity's overloaded == makes a destroyed component compare equal to null, although the C#
		// reference is still held.
		Assert.True(fish == null, "the first fish fell back and is gone");
		Play.Frames(10);
		Assert.NotNull(Play.Find("Fish(Clone)"));
		Play.Frames(20);
		Assert.Equal(-0.2f, Play.Find("Jumper").transform.position.y, 1);
	}

	[Fact]
	public void PipesSpawnersAndTheEdgeOfTheViewBringOutEnemies()
	{
		Play.File("spawn.scene");
		Play.Frames(5);
		Assert.Equal(new Vector3(-5.8f, 1f, 0f), Play.Find("Drop(Clone)").transform.position);
		Assert.Equal(new Vector3(-3f, 0f, 0f), Play.Find("Spiky(Clone)").transform.position);
		Assert.Equal(1, Count("Spiky(Clone)"));
		// Sleeper starts with all three components enabled, while Dormant stays disabled and its
		// clone, seen at frame 60, is enabled and tagged "Enemy".
		Assert.True(Play.Get<EnemyE00>("Sleeper").enabled && Play.Get<AISimpleWalk>("Sleeper").enabled && Play.Get<ControllerEnemy>("Sleeper").enabled);
		Play.Frames(55);
		Assert.True(Play.Get<EnemyE00>("Dormant(Clone)").enabled);
		Assert.Equal("Enemy", Play.Find("Dormant(Clone)").tag);
		Assert.False(Play.Get<EnemyE00>("Dormant").enabled);
		Play.Frames(40);
		Assert.Equal(12, Play.Find("Hidden(Clone)").layer);
		Play.Frames(200);
		// Count renames as it goes, so these three counts are final tallies at frame 300.
		Assert.Equal(3, Count("E00(Clone)"));
		Assert.Equal(1, Count("Dormant(Clone)"));
		Assert.Equal(1, Count("Hidden(Clone)"));
	}

	[Fact]
	public void ThrownFireballsHurtThePlayerAndAHeldBombIsThrownAndBlowsUpAnEnemy()
	{
		Play.File("thrown-fire.scene");
		Play.Frames(20);
		Assert.Equal(4, Count("Flame(Clone)"));
		Play.Frames(30);
		Assert.True(Play.Get<FireBoom>("BombB(Clone)").boom3, "the player's fireball set it off");
		Assert.Equal("Boom3", Play.Get<tk2dSpriteAnimator>("BombBSprite").CurrentClip);
		Play.Frames(10);
		Assert.Equal(1, Player.status);
		Play.Frames(50);
		Assert.Null(Play.Find("BombB(Clone)"));
		// Count above renamed the four flames to "Flame(Clone) counted", so null here means that
		// none of them is left.
		Assert.Null(Play.Find("Flame(Clone) counted"));
		Play.Frames(42);
		// The bomb parented to the player shows that the player is holding it at frame 142.
		Assert.Equal(Play.Find("Player").transform, Play.Find("Bomb(Clone)").transform.parent);
		Play.Frames(148);
		Assert.Equal("Boom2", Play.Get<tk2dSpriteAnimator>("BombSprite").CurrentClip);
		Play.Frames(60);
		Assert.True(Play.Get<EnemyE00>("Walker").EnemyState.Die1);
		Assert.Equal(50, GameManager.Instance.Points);
		Play.Frames(40);
		Assert.Null(Play.Find("Bomb(Clone)"));
	}

	[Fact]
	public void ALavaBubbleOutOfViewRestsAndJumpsAgainOnceSeen()
	{
		Play.Objects("enemy-e17.scene");
		Play.Frames(1);
		LookAway(true);
		Play.Frames(60);
		Assert.False(Play.Get<EnemyE17LavaBoy>("Lava1").enabled);
		Assert.Equal(0f, Play.Find("Lava1").transform.position.y);
		LookAway(false);
		Play.Frames(40);
		Assert.True(Play.Find("Lava1").transform.position.y > 1f);
	}

	[Fact]
	public void AnIceShotHoldsAnE18InACubeForSixSecondsThenItFliesOn()
	{
		Play.Objects("enemy-e18.scene");
		Player.status = 4;
		Play.Frames(15);
		Player.Shotting();
		Play.Frames(25);
		EnemyE18 fish = Play.Get<EnemyE18>("Fish2");
		// Taken at frame 40, the x must stay exactly the same through frame 290 while frozen, and
		// be more than 1 greater at frame 400 after the cube is gone.
		float x = fish.transform.position.x;
		Assert.True(fish.EnemyState.Frozen);
		Assert.Equal(10, fish.gameObject.layer);
		Assert.Equal(fish.transform, Play.Find("IceCube(Clone)").transform.parent);
		Assert.NotNull(Play.Find("Ground2"));
		Play.Frames(250);
		Assert.Equal(x, fish.transform.position.x);
		Play.Frames(110);
		Assert.False(fish.EnemyState.Frozen);
		Assert.Null(Play.Find("IceCube(Clone)"));
		Assert.True(fish.transform.position.x > x + 1f, "flies on");
		Player.Shotting();
		Play.Frames(40);
		Assert.True(fish.EnemyState.Frozen, "a second shot holds it again");
	}

	[Fact]
	public void AStompedE18ScoresTheComboAndIsGoneASecondLater()
	{
		Play.Objects("enemy-e18.scene");
		// Starting the player at (3, 4.5) drops it onto Fish1, which gives 100 points and a
		// demEnemy count of 1.
		Play.Find("Player").transform.position = new Vector3(3f, 4.5f, 0f);
		Play.Frames(20);
		Assert.True(Play.Get<EnemyE18>("Fish1").EnemyState.Die2);
		Assert.Equal(100, GameManager.Instance.Points);
		Assert.Equal(1, GameManager.Instance.demEnemy);
		Play.Frames(55);
		Assert.Null(Play.Find("Fish1"));
	}

	[Fact]
	public void ASnakeStaysInItsPipeWhileThePlayerStandsOverIt()
	{
		Play.Objects("snake.scene");
		Play.Frames(200);
		// With the player at x -2, Snake1 stays down at y -0.5 with its collider off. Moving the
		// player to x 0 lets it rise within 20 frames.
		Play.Find("Player").transform.position = new Vector3(-2f, 0f, 0f);
		Play.Frames(150);
		Assert.Equal(-0.5f, Play.Find("Snake1").transform.position.y);
		Assert.False(Play.Get<BoxCollider2D>("Snake1").enabled);
		Play.Find("Player").transform.position = new Vector3(0f, 0f, 0f);
		Play.Frames(20);
		Assert.True(Play.Find("Snake1").transform.position.y > 0f);
	}

	[Fact]
	public void AnIceShotFreezesASnakeForEightSeconds()
	{
		Play.Objects("snake.scene");
		Player.status = 4;
		Play.Frames(45);
		Player.Shotting();
		Play.Frames(55);
		Snake snake = Play.Get<Snake>("Snake2");
		float y = snake.transform.position.y;
		Assert.True(snake.checkIce);
		// While frozen the snake is on layer 0 with the cube as a child; 400 frames on it is back
		// on layer 12 with no cube.
		Assert.Equal(0, snake.gameObject.layer);
		Assert.Equal("SnakeFrozen", snake.animator.CurrentClip);
		Assert.Equal(snake.transform, Play.Find("IceCube(Clone)").transform.parent);
		Play.Frames(300);
		Assert.Equal(y, snake.transform.position.y);
		Play.Frames(100);
		Assert.False(snake.checkIce);
		Assert.Equal(12, snake.gameObject.layer);
		Assert.Null(Play.Find("IceCube(Clone)"));
	}

	[Fact]
	public void AnIceShotFreezesASwimmingFishForSixSecondsThenItSwimsAgain()
	{
		Play.Objects("fish.scene");
		Player.status = 4;
		Play.Frames(10);
		Player.Shotting();
		Play.Frames(30);
		FishRunFly fish = Play.Get<FishRunFly>("Swimmer");
		Assert.True(fish.FishCubeIce);
		Assert.Equal("Frozen", Play.Get<tk2dSpriteAnimator>("Swimmer").CurrentClip);
		// The swimmer's collider is off while it is frozen and on again once the cube is gone 300
		// frames later.
		Assert.False(Play.Get<BoxCollider2D>("Swimmer").enabled);
		Assert.Equal(fish.transform, Play.Find("IceCube(Clone)").transform.parent);
		Play.Frames(300);
		Assert.False(fish.FishCubeIce);
		Assert.Equal("Idle", Play.Get<tk2dSpriteAnimator>("Swimmer").CurrentClip);
		Assert.True(Play.Get<BoxCollider2D>("Swimmer").enabled);
		Assert.Null(Play.Find("IceCube(Clone)"));
	}

	[Fact]
	public void ThePlayerTouchingAJumpingFishHeadKillsIt()
	{
		Play.Objects("fish.scene");
		Play.Frames(30);
		FishFly fish = Play.Get<FishFly>("Fish(Clone)");
		// Putting the player 0.2 above the fish counts as touching its head; two frames later the
		// fish is dying and non-kinematic.
		Play.Find("Player").transform.position = fish.transform.position + new Vector3(0f, 0.2f, 0f);
		Play.Frames(2);
		Assert.True(fish.Die);
		Assert.Equal("Die", fish.GetComponent<tk2dSpriteAnimator>().CurrentClip);
		Assert.False(fish.GetComponent<Rigidbody2D>().isKinematic);
	}

	[Fact]
	public void FishSpawnersAndPipesOutOfViewSendNothing()
	{
		Play.Objects("fish.scene");
		Play.Frames(1);
		LookAway(true);
		Play.Frames(130);
		Assert.Null(Play.Find("Fish(Clone)"));
		Play.Objects("spawn.scene");
		Play.Frames(1);
		// LookAway is called again after the second load, so the camera found in spawn.scene is
		// the one moved.
		LookAway(true);
		Play.Frames(150);
		Assert.Null(Play.Find("E00(Clone)"));
	}

	[Fact]
	public void AnEnableE00BSwitchBringsOutItsEnemyOnEverySecondTouch()
	{
		Play.Objects("spawn.scene");
		Play.Frames(100);
		Assert.Equal(1, Count("Hidden(Clone)"));
		Transform edge = Play.Find("EdgeOfView").transform;
		// Each move of EdgeOfView is a touch. Because Count renames, each count sees only Hidden
		// clones made since the last one, giving 1, then 0, then 1.
		edge.position = new Vector3(4f, 2f, 0f);
		Play.Frames(40);
		Assert.Equal(0, Count("Hidden(Clone)"));
		edge.position = new Vector3(4f, 2f, 0f);
		Play.Frames(40);
		Assert.Equal(1, Count("Hidden(Clone)"));
	}

	[Fact]
	public void ABombSetsOffTheBombBesideIt()
	{
		Play.File("thrown-fire.scene");
		Play.Frames(30);
		// At (-1.8, -0.5) the bomb sits beside BombB, and within 20 frames both show boom3.
		Play.Find("Bomb(Clone)").transform.position = new Vector3(-1.8f, -0.5f, 0f);
		Play.Frames(20);
		Assert.True(Play.Get<FireBoom>("Bomb(Clone)").boom3);
		Assert.True(Play.Get<FireBoom>("BombB(Clone)").boom3);
	}

	[Fact]
	public void ABombThrownOverThePlayerExplodesAtOnce()
	{
		Play.Objects("thrown-fire.scene");
		// With the player at (-3, 0), BombB explodes within 3 frames while Bomb does not.
		Play.Find("Player").transform.position = new Vector3(-3f, 0f, 0f);
		Play.Frames(3);
		Assert.True(Play.Get<FireBoom>("BombB(Clone)").boom3);
		Assert.False(Play.Get<FireBoom>("Bomb(Clone)").boom3);
	}

	[Fact]
	public void AThreeItemThrowDropsThreeBombsWithTheirOwnSpeeds()
	{
		// Turns the single bomb with speed -1,1 into three bombs with x speeds 1, 2 and 3, so the
		// sum of their x speeds is 6.
		Level("thrown-fire.scene", "item=[@Bomb] speed1=-1,1", "item=[@Bomb;@Bomb;@Bomb] speed1=1,1 speed2=2,2 speed3=3,3");
		Play.Frames(2);
		float sum = 0f;
		for (GameObject bomb = Play.Find("Bomb(Clone)"); bomb != null; bomb = Play.Find("Bomb(Clone)")) {
			sum += bomb.GetComponent<FireBoom>().Speed.x;
			// Renamed so that the next Find returns a different bomb and the loop ends after the
			// last one.
			bomb.name = "counted";
		}
		Assert.Equal(6f, sum);
	}
}
