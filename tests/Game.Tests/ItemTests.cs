/*
 * Plays the item, coin, key and ice-cube scenes through the Play helper and checks what each
 * pickup does to the player, the GameManager totals, the HUD texts and the saved PlayerPrefs.
 * Tests that use Play.File run the scene's own scripted steps, so each Frames count is timed
 * against that script. Tests that use Play.Objects strip the script and drive the player
 * themselves, mostly by teleporting him onto an object with MovePlayerTo. Play runs tests one at a
 * time, and every load starts on a fresh prefs file, so no test sees another's saves.
 */
using UnityEngine;
using Xunit;

public class ItemTests
{
	/// <summary>
	/// looked up by name on every use rather than cached, so it always refers to the Player of the
	/// scene loaded last
	/// </summary>
	static MainCharacter Player { get { return Play.Get<MainCharacter>("Player"); } }

	static void MovePlayerTo(string name)
	{
		// teleports the player onto the named object so the next frames register the touch; the
		// target must still be in the scene, or the lookup yields null and the move fails
		Player.transform.position = Play.Find(name).transform.position;
	}

	[Fact]
	public void CandiesAndLollipopsChangeThePlayersPower()
	{
		// the prefs string becomes a fresh file with one name-tab-value line per pair, so this run
		// starts with three lives
		Play.File("items-powerups.scene", "Lifes=3");
		Play.Frames(31);
		// by frame 31 the script has reached the candy; the 1000 points show in the HUD text as
		// well as in the player's state
		Assert.Equal(1, Player.status);
		Assert.Equal(2, Player.Health);
		Assert.Null(Play.Find("Candy"));
		Assert.Equal("1000", Play.Get<UnityEngine.UI.Text>("PointsText").text);
		Play.Frames(89);
		// the lollipop in this scene is the object named Chilli
		Assert.True(Play.Find("Chilli").transform.position.x < 7f, "the lollipop walks");
		Play.Frames(80);
		Assert.Equal(2, Player.status);
		Assert.Equal(3, Player.Health);
		Play.Frames(60);
		// lives go from the 3 given in the prefs to 4
		Assert.Equal(4, GameManager.Instance.Lifes);
		Assert.Equal(3000, GameManager.Instance.Points);
		Play.Frames(40);
		// while eatCheese holds, PlatformMask reads 0 and KillAll is active; 520 frames later all
		// three are back to their normal values
		Assert.True(Player.eatCheese);
		Assert.Equal(0, (int)Player.PlatformMask);
		Assert.True(Player.KillAll.activeSelf);
		Play.Frames(520);
		Assert.False(Player.eatCheese);
		Assert.Equal(4096, (int)Player.PlatformMask);
		Assert.False(Player.KillAll.activeSelf);
		// PointPlaying in PlayerPrefs shows the score was saved, not only held in GameManager
		Assert.Equal(4000, PlayerPrefs.GetInt("PointPlaying"));
	}

	[Theory]
	[InlineData("Candy", "BlueCandy", 4)]
	[InlineData("Candy", "PurpleCandy", 2)]
	[InlineData("Chilli", "FlyingLolipop", 3)]
	[InlineData("Chilli", "IceCream", 4)]
	public void EachCandyAndLollipopGivesItsPower(string item, string kind, int status)
	{
		// without the scripted steps nothing moves the player but this test
		Play.Objects("items-powerups.scene");
		Play.Frames(2);
		GameObject gift = Play.Find(item);
		// Candy carries an Item and Chilli a GreenLolipop, so the kind goes to whichever component
		// is present
		if (gift.GetComponent<Item>() != null) {
			gift.GetComponent<Item>().CheckItem = kind;
		} else {
			gift.GetComponent<GreenLolipop>().CheckItem = kind;
		}
		MovePlayerTo(item);
		Play.Frames(2);
		Assert.Equal(status, Player.status);
		// every kind lifts health to 3, while status depends on the kind, e.g. PurpleCandy gives 2
		// and BlueCandy 4
		Assert.Equal(3, Player.Health);
		Assert.Null(Play.Find(item));
	}

	[Fact]
	public void AGreenCandyLeavesAFirePlayerAsItIsButScores()
	{
		Play.Objects("items-powerups.scene");
		Play.Frames(2);
		// the player is set to status 2 and health 3 by hand; the candy at its scene kind then
		// changes neither but still adds 1000 points
		Player.status = 2;
		Player.Health = 3;
		MovePlayerTo("Candy");
		Play.Frames(2);
		Assert.Equal(2, Player.status);
		Assert.Equal(3, Player.Health);
		Assert.Equal(1000, GameManager.Instance.Points);
	}

	[Fact]
	public void CheeseOutOfTheIceHopsAboutAndGivesItsPower()
	{
		Play.Objects("items-powerups.scene");
		Play.Frames(2);
		GameObject cheese = new GameObject("IceCheese");
		cheese.tag = "Item";
		cheese.transform.position = new Vector3(12f, 0f, 0f);
		cheese.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
		cheese.GetComponent<BoxCollider2D>().isTrigger = true;
		cheese.AddComponent<Rigidbody2D>();
		ItemCheeseCubeIce item = cheese.AddComponent<ItemCheeseCubeIce>();
		item.CheckItem = "Cheese";
		item.JumpY = 5f;
		item.RayLengthDown = 0.5f;
		item.LayerMask = 256;
		// borrows the textPoint reference from the scene's Candy item
		item.textPoint = Play.Get<Item>("Candy").textPoint;
		Play.Frames(30);
		// starting at y 0, a height above 0.3 after 30 frames shows the JumpY of 5 lifted it
		Assert.True(cheese.transform.position.y > 0.3f, "hops");
		MovePlayerTo("IceCheese");
		Play.Frames(2);
		Assert.True(Player.eatCheese);
		Assert.True(Player.KillAll.activeSelf);
		Assert.Null(Play.Find("IceCheese"));
	}

	[Fact]
	public void CoinsCountForTheGameThePlayerAndTheHud()
	{
		// starts with 10 coins; three pickups bring Coin to 13, and at 200 points each the score
		// goes 200, then 3 × 200 = 600
		Play.File("coin.scene", "Coin=10;Lifes=3");
		Play.Frames(20);
		Assert.Equal("CoinInvisible", Play.Get<tk2dSpriteAnimator>("Coin1").CurrentClip);
		Assert.Equal("200", Play.Get<UnityEngine.UI.Text>("PointsText").text);
		Play.Frames(40);
		Assert.Null(Play.Find("Coin1"));
		Play.Frames(40);
		Assert.Null(Play.Find("Coin3"));
		Assert.Equal(13, GameManager.Instance.Coin);
		Assert.Equal(3, Player.numberCoin);
		Assert.Equal(600, GameManager.Instance.Points);
		// the run's total appears as "x 13" on the HUD and in PlayerPrefs, while numberCoin counts
		// only this run's 3
		Assert.Equal("x 13", Play.Get<UnityEngine.UI.Text>("CoinText").text);
		Assert.Equal(13, PlayerPrefs.GetInt("Coin"));
	}

	[Fact]
	public void ACoinOutOfViewStopsAnimatingUntilSeenAgain()
	{
		Play.Objects("coin.scene");
		Play.Frames(2);
		// at x 40 the camera no longer sees Coin1; one frame later its animator and CoinIdle are
		// off, and they come back one frame after the camera returns
		Camera.main.transform.position = new Vector3(40f, 2f, -10f);
		Play.Frames(1);
		Assert.False(Play.Get<tk2dSpriteAnimator>("Coin1").enabled);
		Assert.False(Play.Get<CoinIdle>("Coin1").enabled);
		Camera.main.transform.position = new Vector3(0f, 2f, -10f);
		Play.Frames(1);
		Assert.True(Play.Get<tk2dSpriteAnimator>("Coin1").enabled);
		Assert.True(Play.Get<CoinIdle>("Coin1").enabled);
	}

	[Fact]
	public void TheBonusKeyIsCollectedOncePerMap()
	{
		Play.File("key-pickup.scene", "Key=2");
		Play.Frames(51);
		Assert.Equal(3, GameManager.Instance.KeyItem);
		// the taken key is also recorded as 1 under Map1-3
		Assert.Equal(1, PlayerPrefs.GetInt("Map1-3"));
		Play.Frames(40);
		// the scripted player is back at x 0 by now, yet the count stays 3, so a second pass gives
		// no key
		Assert.Equal(0f, Player.transform.position.x, 1);
		Assert.Equal(3, GameManager.Instance.KeyItem);
	}

	[Fact]
	public void AKeyAlreadyTakenOnThisMapGivesNone()
	{
		// with Map1-3 already 1 in the prefs the same script leaves Key at its starting 2
		Play.File("key-pickup.scene", "Key=2;Map1-3=1");
		Play.Frames(91);
		Assert.Equal(2, PlayerPrefs.GetInt("Key"));
	}

	[Fact]
	public void IceCubesCrackBurstAndLetOutWhatTheyHold()
	{
		Play.File("ice-cubes.scene");
		Play.Frames(40);
		Assert.Equal("Cube Crack", Play.Get<tk2dSpriteAnimator>("BoomCube").CurrentClip);
		Play.Frames(50);
		Assert.Null(Play.Find("BoomCube"));
		// bursting BoomCube leaves a Blast clone whose collider is enabled
		Assert.True(Play.Get<BoxCollider2D>("Blast(Clone)").enabled);
		Assert.Equal("Cube Crack", Play.Get<tk2dSpriteAnimator>("FrozenCube").CurrentClip);
		Play.Frames(30);
		Assert.Null(Play.Find("FrozenCube"));
		Play.Frames(40);
		Assert.Equal("Cube Crack", Play.Get<tk2dSpriteAnimator>("IceBox").CurrentClip);
		Play.Frames(30);
		Assert.Null(Play.Find("IceBox"));
		Assert.NotNull(Play.Find("IceBits(Clone)"));
		// IceBox lets out IceBits and an IceLolly resting near y 2.8, which the player then picks
		// up for status 4 and 1000 points
		Assert.Equal(2.8f, Play.Find("IceLolly(Clone)").transform.position.y, 1);
		Play.Frames(60);
		Assert.Equal(4, Player.status);
		Assert.Equal(1000, GameManager.Instance.Points);
		Play.Frames(50);
		// later the player is frozen inside a PlayerCube that cracks 150 frames on and is gone
		// within another 150
		Assert.True(Player.BehaviorState.Frozen);
		Play.Frames(150);
		Assert.Equal("Cube Crack", Play.Get<tk2dSpriteAnimator>("PlayerCubeSprite").CurrentClip);
		Play.Frames(90);
		Assert.False(Player.BehaviorState.Frozen);
		Play.Frames(60);
		Assert.Null(Play.Find("PlayerCube(Clone)"));
	}

	[Theory]
	[InlineData("Fire", "Cube Crack")]
	[InlineData("Ice", null)]
	public void OnlyAFireShotCracksACubeFromTheSide(string shot, string clip)
	{
		Play.Objects("ice-cubes.scene");
		Play.Frames(5);
		// the projectile kind is set on the player's fire object before he shoots; only Fire makes
		// BoomCube crack, and an Ice shot leaves its clip null
		Player.gameFireFire.GetComponent<ProjectileB>().NameProjectile = shot;
		Player.Shotting();
		Play.Frames(35);
		Assert.Equal(clip, Play.Get<tk2dSpriteAnimator>("BoomCube").CurrentClip);
	}

	[Fact]
	public void AFrozenEnemysCubeCracksAndBurstsOnItsOwn()
	{
		Play.Objects("ice-cubes.scene");
		// set before any frame runs, so the cube cracks on its own by frame 52 and is gone 25
		// frames later
		Play.Get<CubeIce>("FrozenCube").timeCubeCrack = 1f;
		Play.Frames(52);
		Assert.Equal("Cube Crack", Play.Get<tk2dSpriteAnimator>("FrozenCube").CurrentClip);
		Play.Frames(25);
		Assert.Null(Play.Find("FrozenCube"));
		Assert.NotNull(Play.Find("IceBits(Clone)"));
	}

	[Fact]
	public void AnIceBlockBurstsAfterAFireShotCracksIt()
	{
		Play.Objects("ice-cubes.scene");
		GameObject block = new GameObject("IceBlock");
		// built in code at x 2 on layer 17, where the player's default shot reaches it
		block.layer = 17;
		block.transform.position = new Vector3(2f, 0f, 0f);
		block.AddComponent<BoxCollider2D>();
		block.AddComponent<tk2dSpriteAnimator>();
		CubeIceAnimation cube = block.AddComponent<CubeIceAnimation>();
		cube.timeCubeCrack = 0.5f;
		// shares IceBox's burst effect, so bursting the block spawns the IceBits this test looks
		// for
		cube.EffectCubeDestroy = Play.Get<CubeIceItem>("IceBox").EffectCubeDestroy;
		Play.Frames(5);
		Player.Shotting();
		Play.Frames(15);
		Assert.Equal("Cube Crack", cube.animator.CurrentClip);
		Play.Frames(35);
		Assert.Null(Play.Find("IceBlock"));
		Assert.NotNull(Play.Find("IceBits(Clone)"));
	}

	[Fact]
	public void AnItemInIceFallsUntilItsRaysFindTheGroundAndGoesWhenThePlayerTouchesIt()
	{
		Play.Objects("ice-cubes.scene");
		GameObject item = new GameObject("IceItem");
		item.transform.position = new Vector3(-4f, 3f, 0f);
		item.AddComponent<BoxCollider2D>().isTrigger = true;
		item.AddComponent<Rigidbody2D>();
		ItemCubeIce ice = item.AddComponent<ItemCubeIce>();
		ice.RayLengthDown = 0.5f;
		ice.LayerMask = 256;
		// the item starts at y 3 and falls under gravity: still dynamic at 37 frames, kinematic by
		// 40 once its 0.5-long downward rays hit mask 256
		Play.Frames(37);
		Assert.False(item.GetComponent<Rigidbody2D>().isKinematic);
		Play.Frames(3);
		Assert.True(item.GetComponent<Rigidbody2D>().isKinematic);
		MovePlayerTo("IceItem");
		Play.Frames(2);
		Assert.Null(Play.Find("IceItem"));
	}

	[Fact]
	public void ASmallRunningCubeTurnsSolidWhenThePlayerIsBesideIt()
	{
		Play.Objects("ice-cubes.scene");
		GameObject cube = new GameObject("SmallCube");
		cube.transform.position = new Vector3(-5f, 0.3f, 0f);
		cube.AddComponent<CubeIceSmallRun>().layerCheckPlayer = 512;
		Play.Frames(5);
		Assert.Equal(0, cube.layer);
		// layer stays 0 while the player is away; with him at -4.3, -0.1 beside it the cube moves
		// to layer 17
		Player.transform.position = new Vector3(-4.3f, -0.1f, 0f);
		Play.Frames(2);
		Assert.Equal(17, cube.layer);
	}
}
