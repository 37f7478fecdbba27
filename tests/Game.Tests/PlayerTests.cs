/*
 * Drives the player through walking, jumping, crouching, damage, death, wall clinging, ladders and
 * freezing, reading BehaviorState, Health and status after set frame counts. The scripted
 * player.scene run also checks what death saves and whether an interstitial is asked for, found by
 * searching the log text Play collects from Engine.Output.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
	static MainCharacter Player { get { return Play.Get<MainCharacter>("Player"); } }

	[Fact]
	public void ThePlayerWalksJumpsCrouchesIsHurtAndDies()
	{
		Play.File("player.scene");
		Play.Frames(40);
		Assert.InRange(Player.transform.position.x, 4.5f, 5f);
		Play.Frames(30);
		Assert.True(Player.transform.position.y > 1f, "jumps");
		Play.Frames(55);
		Assert.True(Player.BehaviorState.Crouching);
		Play.Frames(35);
		Assert.Equal(1, Player.Health);
		Assert.Equal(0, Player.status);
		Play.Frames(200);
		Assert.True(Player.BehaviorState.IsDead);
		Assert.Equal(2, GameManager.Instance.Lifes);
		Assert.Equal(0, PlayerPrefs.GetInt("StatusPlayer"));
		Assert.Contains("ShowInterstitial", Play.Log.ToString());
		Play.Frames(110);
		Assert.NotNull(Play.Find("Retry"));
	}

	[Fact]
	public void NoAdsAfterTheRemoveAdsPurchaseKeepsTheInterstitialAway()
	{
		// with NoAds at 1 in the prefs the log holds no Interstitial at all
		Play.File("player.scene", "NoAds=1");
		Play.Frames(360);
		Assert.True(Player.BehaviorState.IsDead);
		Assert.DoesNotContain("Interstitial", Play.Log.ToString());
	}

	[Fact]
	public void AHitWithinTheGraceTimeDoesNoHarm()
	{
		Play.Objects("player.scene");
		Play.Frames(5);
		// at x 7.5 the player takes one hit; put back at once, he takes no second within the grace
		// time
		Player.transform.position = new Vector3(7.5f, -0.1f, 0f);
		Play.Frames(2);
		Assert.Equal(1, Player.Health);
		Player.transform.position = new Vector3(7.5f, -0.1f, 0f);
		Play.Frames(60);
		Assert.Equal(1, Player.Health);
		Assert.False(Player.BehaviorState.IsDead);
	}

	[Fact]
	public void FallingOutOfTheLevelKillsThePlayer()
	{
		Play.Objects("player.scene");
		Play.Frames(5);
		// a fall from x -20 kills him within 100 frames and leaves 2 lives
		Player.transform.position = new Vector3(-20f, 0f, 0f);
		Play.Frames(100);
		Assert.True(Player.BehaviorState.IsDead);
		Assert.Equal(2, GameManager.Instance.Lifes);
	}

	// a small player (status 0) clings with its two lower rays only
	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void ThePlayerClingsToAWallAndJumpsOffIt(int status)
	{
		Play.Objects("player.scene");
		Player.status = status;
		Play.Frames(5);
		// holding right at 24.8, 4 holds him against a wall; after JumpStart he must end left of
		// 24.9 and above the cling height
		Player.transform.position = new Vector3(24.8f, 4f, 0f);
		Player.SetHorizontalMove(1f);
		Play.Frames(20);
		Assert.True(Player.BehaviorState.WallClinging);
		float y = Player.transform.position.y;
		Player.SetHorizontalMove(0f);
		Player.JumpStart();
		Play.Frames(10);
		Assert.True(Player.transform.position.x < 24.9f, "pushed away from the wall");
		Assert.True(Player.transform.position.y > y, "and up");
	}

	[Fact]
	public void ThePlayerClimbsALadder()
	{
		Play.Objects("player.scene");
		Play.Frames(5);
		Player.transform.position = new Vector3(-2.8f, -0.1f, 0f);
		Player.SetVerticalMove(1f);
		Play.Frames(50);
		Assert.True(Player.BehaviorState.LadderClimbing);
		Assert.Equal(-3f, Player.transform.position.x, 2);
		Assert.True(Player.transform.position.y > 1.5f);
	}

	[Fact]
	public void AnIceShotFreezesThePlayerForFiveSeconds()
	{
		Play.Objects("player.scene");
		Play.Frames(5);
		GameObject shot = new GameObject("IceShot");
		shot.tag = "IceEnemy";
		shot.AddComponent<BoxCollider2D>().isTrigger = true;
		shot.transform.position = Player.transform.position;
		Play.Frames(2);
		Assert.True(Player.BehaviorState.Frozen);
		Assert.NotNull(Play.Find("IceCube(Clone)"));
		Player.SetHorizontalMove(1f);
		Play.Frames(100);
		// holding right for 100 frames moves the frozen player nowhere; 260 frames after the hit
		// he is free
		Assert.Equal(0f, Player.transform.position.x, 2);
		Play.Frames(160);
		Assert.False(Player.BehaviorState.Frozen);
	}
}
