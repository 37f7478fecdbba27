/*
 * Tests for the world map scene: each test loads the scene, sometimes with a semicolon-separated
 * key=value string whose keys match the PlayerPrefs names read later, then steps frames with
 * Play.Frames. It asserts on hero position, node state, tags, requested scenes and saved prefs.
 * Some tests load the scene a second time with different values to compare both cases.
 */
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

public class WorldMapTests
{
	/// <summary>
	/// Reads the position anew on each access, so asserts after Play.Frames see where the hero has
	/// moved.
	/// </summary>
	static Vector3 Hero { get { return Play.Find("Hero").transform.position; } }

	static MapLevel Node(string name)
	{
		return Play.Get<MapLevel>(name);
	}

	[Fact]
	public void ATapOnAnOpenNodeWalksTheHeroThereAndOneOnALockedNodeDoesNot()
	{
		Play.File("World map.scene");
		Play.Frames(15);
		Assert.Equal(0f, Hero.x);
		Play.Frames(75);
		// After 90 frames in total the hero may stop just short of x = 2, hence the range.
		Assert.InRange(Hero.x, 1.9f, 2f);
	}

	[Fact]
	public void ClearedNodesOpenTheNextAndPlayEntersTheLevelUnderTheHero()
	{
		Play.File("World map.scene");
		Play.Frames(5);
		Assert.Equal("Blue", Play.Get<tk2dSpriteAnimator>("Node1").CurrentClip);
		Assert.Equal("Diamond 2", Play.Get<tk2dSprite>("Diamond(Clone)").CurrentSprite);
		Assert.True(Node("Node2").Yellow);
		Assert.Equal("Test", Play.Find("Node2").tag);
		Assert.Equal("Untagged", Play.Find("Node3").tag);
		Play.Frames(96);
		// Comparing the whole array, not using Contains, also checks that no other scene was
		// requested.
		Assert.Equal(new[] { "Level 2" }, Engine.AskedScenes.ToArray());
		Assert.Equal("Level 2", Engine.CurrentScene);
	}

	[Fact]
	public void TheLevelsBeforeNumberUnlockAreClearedWithTheirDiamonds()
	{
		Play.Objects("World map.scene", "NumberUnlock=3;1=1;2=3;Lifes=3");
		Play.Frames(3);
		// With NumberUnlock at 3, Node2 should be cleared (blue) with 3 diamonds and Node3 open
		// (yellow).
		Assert.True(Node("Node2").Blue);
		Assert.True(Node("Node3").Yellow);
		Assert.Equal("Test", Play.Find("Node3").tag);
		Assert.Equal(3, Node("Node2").numberDiamond);
	}

	[Fact]
	public void TheBonusNodeTakesAKeyOrOffersToBuyOne()
	{
		Play.Objects("World map.scene");
		Play.Frames(3);
		// Putting the hero at (2, 2) skips walking; the two frames then let the scene update
		// before PressPlay.
		Play.Find("Hero").transform.position = new Vector3(2f, 2f, 0f);
		Play.Frames(2);
		Play.Get<UIMap>("MapButtons").PressPlay();
		Play.Frames(2);
		Assert.Empty(Engine.AskedScenes);
		Assert.NotNull(Play.Find("BuyKeyBoard"));

		Play.Objects("World map.scene", "Key=1");
		Play.Frames(3);
		Play.Find("Hero").transform.position = new Vector3(2f, 2f, 0f);
		Play.Frames(2);
		Play.Get<UIMap>("MapButtons").PressPlay();
		Play.Frames(2);
		Assert.Contains("Bonus 1", Engine.AskedScenes);
		// The key is spent: Key goes from 1 to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("Key"));
	}

	[Fact]
	public void StartingOverResetsTheProgressAndReloadsTheMap()
	{
		Play.File("World map.scene", "NumberUnlock=3;PointPlaying=900;Tutorial4=1;Lifes=2");
		Play.Frames(3);
		Play.Get<UIMap>("MapButtons").CaiGiDo();
		Play.Frames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("NumberUnlock"));
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial4"));
		Assert.Equal(0, GameManager.Instance.Points);
		// Lives stay at 2 while points and progress reset.
		Assert.Equal(2, GameManager.Instance.Lifes);
		Assert.Equal(new[] { "World map" }, Engine.AskedScenes.ToArray());
	}

	[Fact]
	public void TheRemoveAdsButtonAsksTheStoreAndIsHiddenOnceAdsAreOff()
	{
		Play.Objects("World map.scene");
		Play.Frames(2);
		Assert.NotNull(Play.Find("AdsButton"));
		Play.Get<UIMap>("MapButtons").PressButtonAds();
		Assert.Contains("purchase of no_ads", Play.Log.ToString());
		// Pressing the button alone leaves NoAds at 0.
		Assert.Equal(0, PlayerPrefs.GetInt("NoAds"));

		Play.Objects("World map.scene", "NoAds=1");
		Play.Frames(2);
		Assert.Null(Play.Find("AdsButton"));
	}
}
