/*
 * Checks moving platforms, one-way shelves, conveyor belts, the seesaw, springs and climbing by
 * sampling positions, layers and player state after fixed frame counts. X and Y read an object's
 * current position by name, so a value saved before Play.Frames and compared after it measures the
 * movement over those frames. Zone builds a tagged trigger object in code for tests that need a
 * touch the scene does not script.
 */
using UnityEngine;
using Xunit;

public class PlatformTests
{
	static MainCharacter Player { get { return Play.Get<MainCharacter>("Player"); } }

	static float X(string name) { return Play.Find(name).transform.position.x; }

	static float Y(string name) { return Play.Find(name).transform.position.y; }

	static GameObject Zone(string tag, float x, float y)
	{
		// the object is named after its tag, e.g. DisableZone
		GameObject zone = new GameObject(tag + "Zone");
		zone.tag = tag;
		zone.AddComponent<BoxCollider2D>().isTrigger = true;
		// kinematic, so the zone stays where it is placed instead of falling
		zone.AddComponent<Rigidbody2D>().isKinematic = true;
		zone.transform.position = new Vector3(x, y, 0f);
		return zone;
	}

	[Fact]
	public void ThePlayerRidesCloudsAndAFlyingPlatformWhileTheOthersFly()
	{
		Play.File("moving-platforms.scene");
		Play.Frames(60);
		Assert.True(Y("Cloud") < 0.5f, "the cloud sinks under the player");
		Assert.True(Player._controller.State.OnAMovingPlatform);
		// a height above the cloud held within 0.55 to 0.7 while it sinks shows the player rides
		// it
		Assert.InRange(Y("Player") - Y("Cloud"), 0.55f, 0.7f);
		Play.Frames(40);
		Assert.Equal(3, Play.Find("Tiles").transform.childCount);
		Assert.True(X("Train") > 2.5f, "the train left after its delay");
		Assert.NotNull(Play.Find("Elevator(Clone)"));
		Play.Frames(40);
		// the cloud's start flag clears and it is back at y 1
		Assert.False(Play.Get<Cloud>("Cloud").start);
		Assert.Equal(1f, Y("Cloud"), 2);
		Play.Frames(15);
		Assert.True(Y("CloudB") < 0.4f, "the second cloud dips");
		Play.Frames(45);
		// both positions are saved; 60 frames later the player must have moved as far as the lift,
		// to one decimal, which shows he is carried
		float player = X("Player"), lift = X("Lift");
		Play.Frames(60);
		Assert.True(X("Lift") - lift > 1f);
		Assert.Equal(X("Lift") - lift, X("Player") - player, 1);
		Assert.Equal(19, Play.Find("Lift").layer);
	}

	[Fact]
	public void AFlyingPlatformLetsThePlayerThroughFromBelow()
	{
		Play.Objects("moving-platforms.scene");
		Play.Frames(5);
		// 0.4 below LiftUp the platform drops to layer 0 so he passes through; from above at y 4
		// it returns to layer 19
		Player.transform.position = Play.Find("LiftUp").transform.position + new Vector3(0f, -0.4f, 0f);
		Play.Frames(1);
		Assert.Equal(0, Play.Find("LiftUp").layer);
		Player.transform.position = new Vector3(-6f, 4f, 0f);
		Play.Frames(1);
		Assert.Equal(19, Play.Find("LiftUp").layer);
	}

	[Fact]
	public void ElevatorsComeOnlyWhileAnEnableZoneTouchesTheSpawner()
	{
		Play.Objects("moving-platforms.scene");
		Play.Frames(5);
		Transform spawner = Play.Find("Spawner").transform;
		// the scene's EnableZone gives one elevator; with it switched off and a Disable zone at 7,
		// -2, none are left after 160 frames
		Assert.Equal(1, spawner.childCount);
		Play.Find("EnableZone").SetActive(false);
		Zone("Disable", 7f, -2f);
		Play.Frames(160);
		Assert.Equal(0, spawner.childCount);
	}

	[Fact]
	public void AShelfTurnsPassableForTheGroundedPlayerAtItAndCarriesHimFromAbove()
	{
		Play.File("oneway.scene");
		Play.Frames(35);
		Assert.Equal(0, Play.Find("LowShelf").layer);
		Assert.Equal(-0.1f, Y("Player"), 2);
		Play.Frames(35);
		// HighShelf is on layer 0 while the player is at it, back on 20 once he is above, and he
		// ends standing on it
		Assert.Equal(0, Play.Find("HighShelf").layer);
		Play.Frames(12);
		Assert.True(Y("Player") < 0.5f);
		Assert.Equal(20, Play.Find("HighShelf").layer);
		Play.Frames(58);
		Assert.Equal("HighShelf", Player._controller.StandingOn.name);
		Assert.Equal(20, Play.Find("LowShelf").layer);
	}

	[Fact]
	public void ABeltCarriesThePlayerAndACrateAndAGroundBeltPushesHimBack()
	{
		Play.File("conveyors.scene");
		Play.Frames(20);
		Assert.Equal("TransferMTurnRight", Play.Get<tk2dSpriteAnimator>("BeltM(Clone)").CurrentClip);
		Assert.True(X("PetalL(Clone)") < -0.3f && X("PetalR(Clone)") > 0.3f, "the petals open");
		Play.Frames(30);
		Assert.Equal(0.36f, X("Player"), 1);
		Assert.True(X("Crate") > 1f);
		Play.Frames(50);
		Assert.InRange(X("Player"), 1.8f, 2f);
		Play.Frames(30);
		// over 60 frames on the ground belt the player loses 1.2 in x, e.g. from 2.0 to 0.8
		float x = X("Player");
		Play.Frames(60);
		Assert.Equal(x - 1.2f, X("Player"), 1);
	}

	[Fact]
	public void ASeesawTipsUnderThePlayerAndSpringsPlayJump()
	{
		Play.File("seesaw-spring.scene");
		Play.Frames(40);
		Assert.True(Play.Get<BapBenh>("Seesaw").x > 0.6f);
		// the tip shows as x above 0.6 and a rotation between 300 and 350 degrees; x settles back
		// at 0.5 sixty frames later
		Assert.InRange(Play.Find("Seesaw").transform.rotation.eulerAngles.z, 300f, 350f);
		Assert.True(X("Player") > 1.5f, "slid down the arm");
		Assert.Equal("Jump", Play.Get<tk2dSpriteAnimator>("Spring").CurrentClip);
		// SpringB has played no clip yet, so its later Jump comes from the player reaching it
		Assert.Null(Play.Get<tk2dSpriteAnimator>("SpringB").CurrentClip);
		Play.Frames(60);
		Assert.Equal(0.5f, Play.Get<BapBenh>("Seesaw").x, 2);
		Play.Frames(80);
		Assert.Equal("Jump", Play.Get<tk2dSpriteAnimator>("SpringB").CurrentClip);
	}

	[Fact]
	public void ALoadKeepsTheSeesawTippedToItsLimitUntilItLeaves()
	{
		Play.Objects("seesaw-spring.scene");
		// the player is moved to x -5 so only the Item zone at 0.8 weighs on the seesaw; x stops
		// between 1 and 1.02 at 315 degrees, then returns to 0.5 once the load leaves
		Play.Find("Player").transform.position = new Vector3(-5f, -0.1f, 0f);
		GameObject load = Zone("Item", 0.8f, 1f);
		load.GetComponent<BoxCollider2D>().size = new Vector2(0.3f, 1f);
		Play.Frames(150);
		Assert.InRange(Play.Get<BapBenh>("Seesaw").x, 1f, 1.02f);
		Assert.Equal(315f, Play.Find("Seesaw").transform.rotation.eulerAngles.z, 1);
		load.transform.position = new Vector3(0f, 5f, 0f);
		Play.Frames(150);
		Assert.Equal(0.5f, Play.Get<BapBenh>("Seesaw").x, 2);
	}

	[Fact]
	public void ThePlayerClimbsATreeSlidesDownAPoleAndIsCarriedUpAVine()
	{
		Play.File("climb.scene");
		Play.Frames(5);
		Assert.Equal(new Vector2(0.3f, 3.2f), Play.Get<BoxCollider2D>("Ladders").size);
		Assert.Equal(3, Play.Find("Ladders").transform.childCount);
		Play.Frames(15);
		Assert.True(Player.TreeColliding);
		Assert.False(Player.BehaviorState.LadderClimbing, "not before up is pressed");
		Play.Frames(35);
		Assert.True(Player.BehaviorState.LadderClimbing);
		Assert.Equal(1.9f, X("Player"), 2);
		Play.Frames(35);
		Assert.True(Player.PoleColliding && Player.BehaviorState.LadderClimbing);
		Assert.Equal(5.4f, X("Player"), 2);
		// y is saved on the pole; 30 frames later the player is 1.2 lower, and on the vine he is
		// carried 1 higher over 50 frames
		float y = Y("Player");
		Play.Frames(30);
		Assert.Equal(y - 1.2f, Y("Player"), 1);
		Assert.Equal(5, Play.Find("Vine").transform.childCount);
		Play.Frames(55);
		Assert.True(Player.TreeTransferColliding && Player.BehaviorState.LadderClimbing);
		y = Y("Player");
		Play.Frames(50);
		Assert.Equal(y + 1f, Y("Player"), 1);
	}

	[Fact]
	public void AClimberLetsGoAtTheTopOfTheTree()
	{
		Play.Objects("climb.scene");
		Play.Frames(2);
		Player.transform.position = new Vector3(1.3f, -0.1f, 0f);
		// holding up from x 1.3 starts the climb; by 160 frames he has let go above y 3.5
		Player.SetVerticalMove(1f);
		Play.Frames(40);
		Assert.True(Player.BehaviorState.LadderClimbing);
		Play.Frames(120);
		Assert.False(Player.BehaviorState.LadderClimbing);
		Assert.True(Y("Player") > 3.5f);
	}
}
