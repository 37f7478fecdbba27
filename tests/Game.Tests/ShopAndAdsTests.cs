/*
 * Checks the shop's item texts and that it grants nothing unpaid, back handling in the ads scene,
 * the music source, and that saved values are read on the next start. The save test calls
 * Play.Restart and loads the scene by path, which keeps the same prefs file, whereas Play.File
 * would start a fresh one.
 */
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

public class ShopAndAdsTests
{
	[Fact]
	public void TheShopDescribesItemsGrantsNothingUnpaidAndBackLoadsTheWorldMap()
	{
		Play.File("Shop Menu.scene", "Lifes=3;Key=1;NumberUnlock=2");
		Play.Frames(11);
		Assert.Equal("This key allow you to enter bonus map again.", Play.Get<Text>("Details").text);
		Play.Frames(10);
		Assert.Equal("This item give you 5 extra lives.", Play.Get<Text>("Details").text);
		Assert.Null(Play.Find("Key"));
		Assert.NotNull(Play.Find("FiveLives"));
		Play.Frames(10);
		Assert.Equal(3, GameManager.Instance.Lifes);
		Play.Frames(20);
		// check8 left false and Lifes, Key, NumberUnlock and NoAds unchanged show no purchase went
		// through before Back loads World map
		Assert.False(Play.Get<UIXacNhan>("Confirm").check8);
		Play.Frames(30);
		Assert.Equal(3, GameManager.Instance.Lifes);
		Assert.Equal(1, PlayerPrefs.GetInt("Key"));
		Assert.Equal(2, PlayerPrefs.GetInt("NumberUnlock"));
		Assert.Equal(0, PlayerPrefs.GetInt("NoAds"));
		Assert.Equal("World map", Engine.CurrentScene);
		Assert.NotNull(Play.Find("Walker"));
	}

	[Fact]
	public void BackQuitsTheGameWhenNoAdTakesIt()
	{
		Play.File("ads.scene");
		Play.Frames(1);
		Assert.False(Engine.QuitAsked);
		Play.Frames(10);
		Assert.True(Engine.QuitAsked);
	}

	[Fact]
	public void TheMusicLoopsAndFollowsTheMusicVolume()
	{
		Play.File("music.scene");
		Play.Frames(5);
		AudioSource source = Play.Get<AudioSource>("Music");
		Assert.Equal("theme", source.clip.name);
		Assert.True(source.loop);
		Play.Frames(7);
		Assert.Equal(0.8f, source.volume);
	}

	[Fact]
	public void TheNextStartReadsThePointsCoinsAndLevelTheLastOneSaved()
	{
		Play.File("save.scene", "Level=1-3");
		Play.Frames(12);
		Assert.Equal("1-3", PlayerPrefs.GetString("Level"));
		Play.Restart();
		Engine.LoadScene(System.IO.Path.Combine(Play.Scenes, "save.scene"));
		Play.Frames(1);
		Assert.Equal(500, GameManager.Instance.Points);
		Assert.Equal(3, GameManager.Instance.Coin);
		Assert.Equal("1-3", GameManager.Instance.Level);
	}
}
