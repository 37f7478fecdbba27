/*
 * Checks the level machinery around the player: rocks, fire bars, pillars, lava, rolling logs and
 * crumbling green blocks. It also covers pipes and doors that move him while his input is locked,
 * checkpoints, the end gate and the PlayerPrefs it writes, the tank camera and backdrop, and
 * tutorial hints. Tests read positions, clips and component flags after fixed frame counts. X, Y
 * and Clip look their object up by name on every call. Touch places a tagged trigger exactly at a
 * point and returns it, so a test can move it or add components to it.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class EnvironmentTests
{
	static MainCharacter Player { get { return Play.Get<MainCharacter>("Player"); } }

	static float X(string name) { return Play.Find(name).transform.position.x; }

	static float Y(string name) { return Play.Find(name).transform.position.y; }

	static string Clip(string name) { return Play.Get<tk2dSpriteAnimator>(name).CurrentClip; }

	static GameObject Touch(string tag, Vector3 at)
	{
		GameObject thing = new GameObject(tag);
		thing.tag = tag;
		thing.AddComponent<BoxCollider2D>().isTrigger = true;
		// Unlike the EnemyTests helper, this trigger gets a kinematic Rigidbody2D, which Unity's
		// 2D physics needs on one side of a contact. It also sits at the exact point, with no
		// offset.
		thing.AddComponent<Rigidbody2D>().isKinematic = true;
		thing.transform.position = at;
		return thing;
	}

	[Fact]
	public void ARockShrinksThePlayerAFireBarTurnsAPillarCyclesAndLavaBurns()
	{
		Play.File("hazards.scene");
		Play.Frames(30);
		Assert.Equal("Ready", Clip("Rock"));
		Play.Frames(30);
		Assert.Equal("FirePillarStart", Clip("Pillar"));
		Assert.True(Y("LavaPool") > -1.3f, "the lava rises");
		// The flame tip's position is saved and compared 20 frames later to show that the fire bar
		// has turned.
		Vector3 flame = Play.Find("FlameTip(Clone)").transform.position;
		Play.Frames(20);
		// Status 0 and health 1 after the rock hits mean the player has shrunk.
		Assert.Equal(0, Player.status);
		Assert.Equal(1, Player.Health);
		Assert.NotEqual(flame, Play.Find("FlameTip(Clone)").transform.position);
		Play.Frames(50);
		Assert.Null(Play.Find("Rock"));
		Play.Frames(20);
		Assert.Equal(new Vector2(0.8f, 2.7f), Play.Get<BoxCollider2D>("Pillar").size);
		Play.Frames(60);
		Assert.True(Player.BehaviorState.Burn);
		// Burning in the lava leaves Lifes at 2, and the Retry object appears 100 frames later.
		Assert.Equal(2, GameManager.Instance.Lifes);
		Play.Frames(40);
		Assert.False(Play.Get<BoxCollider2D>("Pillar").enabled);
		Play.Frames(60);
		Assert.NotNull(Play.Find("Retry"));
	}

	[Fact]
	public void ALogRollsUnderThePlayerABlockCrumblesAndARollerHitsHim()
	{
		Play.File("hazards-rolling.scene");
		Play.Frames(30);
		Assert.Equal("Rolling", Clip("LogSprite"));
		Play.Frames(10);
		// The log and the player are at the same x, -7.8 to one decimal, so the log is carrying
		// the player.
		Assert.Equal(-7.8f, X("Log"), 1);
		Assert.Equal(-7.8f, X("Player"), 1);
		Play.Frames(60);
		// The block's clip goes Ready, then Die 20 frames later, then Birth 50 frames after that:
		// it crumbles and then regrows.
		Assert.Equal("Ready", Clip("BlockA/GreenBlock(Clone)"));
		Play.Frames(20);
		Assert.Equal("Die", Clip("BlockA/GreenBlock(Clone)"));
		Play.Frames(30);
		Assert.NotNull(Play.Find("Spike(Clone)"));
		Assert.True(Y("Player") < -2f, "dropped into the pit");
		Play.Frames(30);
		Assert.Equal("Birth", Clip("BlockA/GreenBlock(Clone)"));
		Play.Frames(90);
		Assert.Equal(0, Player.status);
		Play.Frames(20);
		Assert.Null(Play.Find("Spike(Clone)"));
	}

	[Fact]
	public void AnIceShotFreezesTheRisenPillarAndABlastThawsIt()
	{
		Play.Objects("hazards.scene");
		Play.Frames(130);
		// The shot is a tagged trigger with a disabled ProjectileB, used only for its
		// NameProjectile value. With "Fire" the pillar stays on layer 13.
		GameObject shot = Touch("ProjectileMain", new Vector3(-8.4f, 0.5f, 0f));
		ProjectileB ball = shot.AddComponent<ProjectileB>();
		ball.enabled = false;
		ball.NameProjectile = "Fire";
		Play.Frames(2);
		Assert.Equal(13, Play.Find("Pillar").layer);
		// Moving the shot away and back makes a new contact, so the pillar reads the new "Ice"
		// name.
		shot.transform.position = new Vector3(0f, 10f, 0f);
		ball.NameProjectile = "Ice";
		Play.Frames(2);
		shot.transform.position = new Vector3(-8.4f, 0.5f, 0f);
		Play.Frames(2);
		Assert.Equal(0, Play.Find("Pillar").layer);
		Assert.False(Play.Get<tk2dSpriteAnimator>("Pillar").enabled);
		// Frozen means layer 0, the animator off and an ice block at (-8.4, -0.1). A Boom trigger
		// brings back layer 13 and the animator within 52 frames.
		Assert.Equal(new Vector3(-8.4f, -0.1f, 0f), Play.Find("IceBlock(Clone)").transform.position);
		Touch("Boom", new Vector3(-8.4f, 0.5f, 0f));
		Play.Frames(52);
		Assert.Equal(13, Play.Find("Pillar").layer);
		Assert.True(Play.Get<tk2dSpriteAnimator>("Pillar").enabled);
	}

	[Fact]
	public void AGreenBlockStartsOverEachTimeThePlayerStepsOffAndABlastBreaksIt()
	{
		Play.Objects("hazards-rolling.scene");
		Play.Frames(60);
		GreenBlock block = Play.Get<GreenBlock>("BlockB/GreenBlock(Clone)");
		// Two rounds of stepping on for 15 frames and off for 5. Afterwards the block is still
		// alive and back at Idle, so each step-off restarts it.
		for (int i = 0; i < 2; i++) {
			Player.transform.position = new Vector3(-2.8f, 0f, 0f);
			Play.Frames(15);
			Player.transform.position = new Vector3(-7f, 1f, 0f);
			Play.Frames(5);
		}
		Assert.False(block.BlockDie);
		Assert.Equal("Idle", block.animator.CurrentClip);
		// A Boom just below the block breaks it at once: BlockDie is set and the layer becomes 0.
		Touch("Boom", new Vector3(-2.8f, -0.9f, 0f));
		Play.Frames(2);
		Assert.True(block.BlockDie);
		Assert.Equal(0, block.gameObject.layer);
	}

	[Fact]
	public void PipesAndADoorCarryThePlayerAcrossTheLevel()
	{
		Play.File("pipes-teleport.scene");
		Play.Frames(20);
		// At frame 20 the player is inside the pipe: jump and free movement are off, the pipe body
		// is on layer 10 and the camera does not follow him.
		Assert.False(Player.JumpEnabled || Player.BehaviorState.CanMoveFreely);
		Assert.Equal(10, Play.Find("PipeABody").layer);
		Assert.False(Play.Get<CameraController>("Main Camera").FollowsPlayer);
		Play.Frames(120);
		// He comes out at (8, 1) by frame 140. By frame 190 he has control again and the black
		// fade is fully clear.
		Assert.Equal(8f, X("Player"), 2);
		Assert.Equal(1f, Y("Player"), 2);
		Play.Frames(50);
		Assert.True(Player.JumpEnabled && Player.BehaviorState.CanMoveFreely);
		Assert.True(Play.Get<CameraController>("Main Camera").FollowsPlayer);
		Assert.Equal(0f, Play.Get<UnityEngine.UI.Image>("Black").color.a);
		Play.Frames(15);
		// Sampled 20 frames apart, the UI timer must have moved on by 49 or 50.
		int time = UIManager.Instance.time;
		Play.Frames(20);
		Assert.InRange(UIManager.Instance.time - time, 49, 50);
		Assert.NotNull(Play.Find("DoorWall"));
		Play.Frames(185);
		// PipeC is on layer 27 at frame 430, and the player comes out at x = 26 130 frames later.
		Assert.Equal(27, Play.Find("PipeC").layer);
		Play.Frames(130);
		Assert.Equal(26f, X("Player"), 2);
		Play.Frames(60);
		Assert.True(Player.JumpEnabled && Player.BehaviorState.CanMoveFreely);
	}

	[Fact]
	public void PressingUpOnADownPipeDoesNothing()
	{
		Play.Objects("pipes-teleport.scene");
		Play.Frames(5);
		Player.SetVerticalMove(1f);
		Play.Frames(150);
		// After 150 frames of up input the player has not moved from (2, 0.9). The pipe body stays
		// on layer 8 and jumping is still on.
		Assert.Equal(new Vector3(2f, 0.9f, 0f), Play.Find("Player").transform.position);
		Assert.Equal(8, Play.Find("PipeABody").layer);
		Assert.True(Player.JumpEnabled);
	}

	[Fact]
	public void PipesWithoutATaggedPlayerSayWhatIsMissing()
	{
		// The scene text is loaded with the Player object's tag removed. string.Split returns one
		// more piece than there are separators, so 6 pieces mean the error was logged 5 times in
		// 10 frames.
		string scene = File.ReadAllText(Path.Combine(Play.Scenes, "pipes-teleport.scene"));
		Play.Start(scene.Replace("object Player tag=Player", "object Player"));
		Play.Frames(10);
		string[] parts = Play.Log.ToString().Split("ERROR Couldn't find an object with tag 'Player'");
		Assert.Equal(6, parts.Length);
	}

	[Fact]
	public void ACheckpointBringsThePlayerBackAndTheEndGateSavesTheLevel()
	{
		Play.File("level-end-checkpoint.scene");
		Play.Frames(50);
		// By frame 50 the checkpoint has been recorded, OldMarker is gone and the MidPoint
		// component is disabled.
		Assert.True(GameManager.Instance._checkCheckPoint);
		Assert.Null(Play.Find("OldMarker"));
		Assert.False(Play.Get<CheckPoint>("MidPoint").enabled);
		Play.Frames(50);
		Assert.Equal(1.7f, Y("Flag"), 1);
		Assert.Equal(1f, Y("Pennant"), 1);
		Play.Frames(71);
		Assert.False(Player.BehaviorState.IsDead);
		// At frame 171 the player is alive at (2, -0.1), the place the checkpoint brings him back
		// to.
		Assert.Equal(new Vector3(2f, -0.1f, 0f), Play.Find("Player").transform.position);
		Play.Frames(74);
		Assert.Equal("GateOpen", Clip("EndGateLeaf"));
		// The gate writes 2 under the key "3", sets NumberUnlock to 2 and stores status 0.
		Assert.Equal(2, PlayerPrefs.GetInt("3"));
		Assert.Equal(2, PlayerPrefs.GetInt("NumberUnlock"));
		Assert.Equal(0, PlayerPrefs.GetInt("StatusPlayer"));
		Play.Frames(55);
		Assert.NotNull(Play.Find("EndWall"));
		Assert.True(X("Player") > 11f, "walked through the gate");
	}

	[Fact]
	public void BeforeTheCheckpointRetryStartsAgainAtTheStart()
	{
		Play.Objects("level-end-checkpoint.scene");
		Play.Frames(2);
		// Walking right from x = 4 kills the player within 20 frames. The checkpoint was not
		// reached, so Retry puts him at (-2, -0.1) and not at the checkpoint's (2, -0.1).
		Player.transform.position = new Vector3(4f, -0.1f, 0f);
		Player.SetHorizontalMove(1f);
		Play.Frames(20);
		Player.SetHorizontalMove(0f);
		Assert.True(Player.BehaviorState.IsDead);
		Play.Frames(110);
		Play.Get<UIPlayerDie>("PlayerDie").Retry();
		Play.Frames(1);
		Assert.Equal(new Vector3(-2f, -0.1f, 0f), Play.Find("Player").transform.position);
	}

	[Fact]
	public void TheEndGateLeavesAFurtherUnlockAsItIs()
	{
		// The test starts with NumberUnlock 5. The gate leaves it at 5, but still writes 2 under
		// "3" and the player's previous status under StatusPlayer.
		Play.Objects("level-end-checkpoint.scene", "NumberUnlock=5;StatusPlayer=1;Lifes=3");
		Play.Frames(2);
		Player.transform.position = new Vector3(10.5f, -0.1f, 0f);
		Play.Frames(5);
		Assert.Equal(5, PlayerPrefs.GetInt("NumberUnlock"));
		Assert.Equal(2, PlayerPrefs.GetInt("3"));
		Assert.Equal(Player.previousStatus, PlayerPrefs.GetInt("StatusPlayer"));
	}

	[Fact]
	public void TheTankCameraScrollsInsideTheBoundsAndTheBackdropFollowsTheNewCamera()
	{
		Play.File("camera-background.scene");
		Play.Frames(50);
		float cam = X("TankCam");
		Assert.True(cam > 1f);
		// The hills follow the camera's x and the sky follows its y. The haze stays at y = 2.
		Assert.Equal(cam, X("Hills"), 3);
		Assert.Equal(Y("TankCam"), Y("Sky"), 3);
		Assert.Equal(2f, Y("Haze"), 3);
		// The hills texture scrolls at half the camera's speed, wrapped to [0, 1): a camera x of
		// 3.4 gives 1.7 % 1 = 0.7. The clouds scroll with time at 0.1 per second.
		Assert.Equal(cam * 0.5f % 1f, Play.Get<MeshRenderer>("Hills").material.mainTextureOffset.x, 3);
		Assert.Equal(Time.time * 0.1f, Play.Get<UnityEngine.UI.Image>("SkyClouds").material.mainTextureOffset.x, 3);
		Assert.True(Play.Get<tk2dSprite>("Bush").enabled);
		Play.Frames(90);
		// 12 - 5 × 16 / 9 ≈ 3.11, checked to two decimals.
		Assert.Equal(12f - 5f * 16f / 9f, X("TankCam"), 2);
		Assert.False(Play.Get<tk2dSprite>("Bush").enabled);
		Play.Frames(20);
		Assert.False(Play.Get<CameraTank>("TankCam").FollowsPlayer);
		Play.Frames(140);
		// Once the tank camera is destroyed, the follow camera, the hills and the sky all sit at x
		// = 30.
		Assert.Null(Play.Find("TankCam"));
		Assert.Equal(30f, X("FollowCam"), 2);
		Assert.Equal(30f, X("Hills"), 2);
		Assert.Equal(30f, X("Sky"), 2);
	}

	[Fact]
	public void HintsShowInViewAndGoWhenTouched()
	{
		Play.File("tutorial-hint.scene");
		Play.Frames(5);
		Assert.True(Play.Get<tk2dSprite>("HintJump").enabled);
		// The jump hint is shown at once, but the run hint only from frame 40. Each hint is
		// destroyed once it is touched.
		Assert.False(Play.Get<tk2dSprite>("HintRun").enabled);
		Play.Frames(25);
		Assert.Null(Play.Find("HintJump"));
		Play.Frames(10);
		Assert.True(Play.Get<tk2dSprite>("HintRun").enabled);
		Play.Frames(60);
		Assert.Null(Play.Find("HintRun"));
	}

	[Fact]
	public void HintsOfTutorialsAlreadySeenAreNotShown()
	{
		Play.Objects("tutorial-hint.scene", "Tutorial0=1;Tutorial1=1");
		Play.Frames(1);
		// With both tutorials marked as seen, the jump hint is gone by frame 1. The run hint stays
		// hidden even with the player at x = 10.
		Assert.Null(Play.Find("HintJump"));
		Player.transform.position = new Vector3(10f, -0.1f, 0f);
		Play.Frames(5);
		Assert.False(Play.Get<tk2dSprite>("HintRun").enabled);
	}
}
