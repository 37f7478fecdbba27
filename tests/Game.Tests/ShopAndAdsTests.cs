using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

public class ShopAndAdsTests
{
	[Fact]
	public void TheShopDescribesItemsAndABuyAsksTheStoreWhichGrantsNothing()
	{
		Play.File("Shop Menu.scene");
		Play.Frames(11);
		Assert.Equal("This key allow you to enter bonus map again.", Play.Get<Text>("Details").text);
		Play.Frames(10);
		Assert.Equal("This item give you 5 extra lives.", Play.Get<Text>("Details").text);
		Assert.Null(Play.Find("Key"));
		Assert.NotNull(Play.Find("FiveLives"));
		Play.Frames(10);
		Assert.Contains("purchase of 5_lifes", Play.Log.ToString());
		Assert.Equal(3, GameManager.Instance.Lifes);
		Play.Frames(40);
		Assert.DoesNotContain("fire_ball", Play.Log.ToString());
		Assert.Contains("world Map", Engine.AskedScenes);
	}

	[Fact]
	public void BackQuitsTheGameWhenNoAdTakesIt()
	{
		Play.File("ads.scene");
		Play.Frames(1);
		Assert.Contains("StartApp: an ad was asked for", Play.Log.ToString());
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
	public void TheNextStartReadsThePointsAndCoinsTheLastOneSaved()
	{
		Play.File("save.scene");
		Play.Frames(12);
		Play.Restart();
		Engine.LoadScene(System.IO.Path.Combine(Play.Scenes, "save.scene"));
		Play.Frames(1);
		Assert.Equal(500, GameManager.Instance.Points);
		Assert.Equal(3, GameManager.Instance.Coin);
	}
}
