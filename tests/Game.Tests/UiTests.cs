using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

public class UiTests
{
	static MainCharacter Player { get { return Play.Get<MainCharacter>("Player"); } }

	static bool Shown(string name)
	{
		return Play.Find(name) != null;
	}

	static bool On(string name)
	{
		// Unlike Shown, On throws when the object is inactive or missing, or when it has no
		// Graphic.
		return GameObject.Find(name).GetComponent<Graphic>().enabled;
	}

	// a scene's objects with one Inspector value changed, for a test that plays them itself
	static void Level(string scene, string from, string to, string prefs = "")
	{
		// Replace changes every occurrence of from. If from is absent, the scene loads unchanged.
		string[] lines = Array.FindAll(File.ReadAllLines(Path.Combine(Play.Scenes, scene)), l => !l.StartsWith("at "));
		Play.Start(string.Join("\n", lines).Replace(from, to), prefs);
	}

	[Fact]
	public void TheMenuQuitDialogClosesOnNoAndQuitsOnYesRateOpensTheStoreAndTheTitleIsShaded()
	{
		Play.File("menu-buttons.scene");
		Play.Frames(12);
		Assert.True(Shown("MenuPanel"));
		Assert.False(Shown("WorldMapPanel"));
		Assert.True(Shown("QuitYes") && On("QuitWhite"));
		Play.Frames(10);
		Assert.False(Shown("QuitYes") || On("QuitWhite"));
		Play.Frames(20);
		Assert.Contains("OpenURL(market://details?id=com.example.platformgame)", Play.Log.ToString());
		Assert.False(Engine.QuitAsked);
		Play.Frames(10);
		Assert.True(Engine.QuitAsked);
		// This reads Graphic's non-public vertices field by name, so a renamed field makes the
		// cast fail. Top vertices must be (255, 255) red and green, bottom ones (255, 0).
		List<UIVertex> quad = (List<UIVertex>)typeof(Graphic).GetField("vertices", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Play.Get<Text>("Title"));
		foreach (UIVertex v in quad) {
			Assert.Equal(v.position.y > 0f ? (byte)255 : (byte)0, v.color.g);
			Assert.Equal((byte)255, v.color.r);
		}
	}

	[Fact]
	public void NoAdsKeepsTheBannerAwayFromTheMenuTheSettingsAndTheTutorial()
	{
		Play.File("menu-buttons.scene", "NoAds=1");
		Play.Frames(5);
		Assert.DoesNotContain("Banner", Play.Log.ToString());
		Play.File("settings.scene", "NoAds=1");
		Play.Frames(60);
		Assert.DoesNotContain("Banner", Play.Log.ToString());
		Play.Frames(30);
		Assert.True(Shown("TutOk"));
		Assert.DoesNotContain("ShowBanner", Play.Log.ToString());
	}

	[Fact]
	public void TheHudShowsTheFiguresProgressDiamondsAndBossHealthAndTheTimerKillsThePlayer()
	{
		Play.File("hud.scene");
		Play.Frames(6);
		// Score is padded to 8 digits (1250 gives "00001250"), coins to 2 ("x 07"), keys to 2
		// ("x02") and time to 3 ("008").
		Assert.Equal("Score : 00001250", Play.Get<Text>("ScoreText").text);
		Assert.Equal(" x 4", Play.Get<Text>("LifesText").text);
		Assert.Equal("x 07", Play.Get<Text>("CoinText").text);
		Assert.Equal("x02", Play.Get<Text>("KeyText").text);
		Assert.False(On("KeyText"), "no key counter in a level");
		Assert.Equal("008", Play.Get<Text>("TimeText").text);
		Play.Frames(55);
		// HeadIcon x is -39.5 + playerX / 20 * 135.5, within 1. For example, player x 10 gives
		// 28.25.
		Assert.InRange(Play.Find("HeadIcon").transform.localPosition.x, -39.5f + Player.transform.position.x / 20f * 135.5f - 1f, -39.5f + Player.transform.position.x / 20f * 135.5f + 1f);
		Play.Frames(39);
		Assert.True(On("Full1") && On("Full3"));
		Assert.False(On("Full2"));
		Play.Frames(100);
		Assert.Equal(new Color32(255, 204, 0, 255), (Color32)Play.Get<Image>("HealthBar").color);
		Assert.InRange(Play.Find("HealthBar").transform.localPosition.x, -61f, -55f);
		Play.Frames(11);
		Assert.True(Shown("UpOk") && On("UpText"));
		Play.Frames(10);
		Assert.False(Shown("UpOk"));
		Play.Frames(179);
		Assert.Equal("001", Play.Get<Text>("TimeText").text);
		Assert.Equal(Color.red, Play.Get<Text>("TimeText").color);
		Play.Frames(60);
		Assert.True(Player.BehaviorState.IsDead);
		// The timer kills the player and takes a life from 4, as shown by " x 4", to 3. Retry
		// appears only after 140 more frames.
		Assert.Equal(3, GameManager.Instance.Lifes);
		Assert.False(Shown("Retry"));
		Play.Frames(140);
		Assert.True(Shown("Retry"));
	}

	[Fact]
	public void OnTheWorldMapTheLeftPanelShowsTheKeysInsteadOfTheLevelProgress()
	{
		// Only the UIManager line changes, adding atWorldMap=true with time still 8, so any timer
		// death would show within the 500 frames.
		Level("hud.scene", "UIManager time=8", "UIManager atWorldMap=true time=8", "Lifes=3;Key=4");
		Play.Frames(2);
		Assert.True(On("KeyImage") && On("KeyText"));
		Assert.False(Shown("Diamond1") || On("HeadIcon") || On("Bar"));
		Assert.Equal("x04", Play.Get<Text>("KeyText").text);
		Play.Frames(500);
		Assert.False(Player.BehaviorState.IsDead, "no timer on the map");
	}

	[Fact]
	public void TheWorldMapEnteredFromTheMenuShowsTheSavedKeys()
	{
		Play.Objects("menu-buttons.scene", "Lifes=3;Key=3");
		Play.Frames(2);
		Play.Get<UIMenu>("MenuPanel").PlayGame();
		Play.Frames(3);
		Assert.Equal("World map", Engine.CurrentScene);
		Assert.Equal("x03", Play.Get<Text>("KeyText").text);
	}

	[Fact]
	public void ALevelStartedWithNoLivesResetsTheProgressToTheLastBeatenBoss()
	{
		// With no lives left, Boss 3 turns NumberUnlock 20 into 18. Lives go to 3 and coins,
		// points and status to 0. The second load, with 2 lives, keeps everything.
		Play.Objects("hud.scene", "Lifes=0;Boss=3;NumberUnlock=20;Coin=5;PointPlaying=900;StatusPlayer=2");
		Play.Frames(1);
		Assert.Equal(18, PlayerPrefs.GetInt("NumberUnlock"));
		Assert.Equal(0, PlayerPrefs.GetInt("StatusPlayer"));
		Assert.Equal(3, GameManager.Instance.Lifes);
		Assert.Equal(0, GameManager.Instance.Coin);
		Assert.Equal("Score : 00000000", Play.Get<Text>("ScoreText").text);
		Play.Objects("hud.scene", "Lifes=2;Boss=3;NumberUnlock=20;Coin=5;PointPlaying=900");
		Play.Frames(1);
		Assert.Equal(20, PlayerPrefs.GetInt("NumberUnlock"));
		Assert.Equal(5, GameManager.Instance.Coin);
		Assert.Equal("Score : 00000900", Play.Get<Text>("ScoreText").text);
	}

	[Fact]
	public void OnABonusMapTheTimeOutStopsThePlayerAndOkGoesBackToTheMap()
	{
		Play.File("timeout.scene");
		Play.Frames(100);
		Assert.False(Shown("OutOk"));
		Play.Frames(80);
		Assert.True(Shown("OutOk") && On("OutWhite"));
		Assert.False(Player.BehaviorState.IsDead);
		Assert.Equal(3, GameManager.Instance.Lifes);
		Play.Frames(20);
		Assert.Equal(0f, Player.transform.position.x, 2);
		Play.Frames(24);
		Assert.DoesNotContain("World map", Engine.AskedScenes);
		// The map request comes on exactly frame 225 (100 + 80 + 20 + 24 + 1), not one frame
		// earlier.
		Play.Frames(1);
		Assert.Contains("World map", Engine.AskedScenes);
	}

	[Fact]
	public void TheSettingsApplyMutesThePagesOfHelpTheTutorialPauseAndTheQuitLevelDialog()
	{
		Play.File("settings.scene");
		SoundsManager sounds = PersistentSingleton<SoundsManager>.Instance;
		Play.Frames(11);
		Assert.True(Shown("SetMenu"));
		Assert.False(Shown("PauseButton"));
		Assert.Equal(0.7f, Play.Get<Slider>("MusicBar").value, 3);
		Play.Frames(15);
		Assert.Equal(0f, sounds.MusicVolume);
		Assert.Equal(1f, sounds.SfxVolume);
		Assert.False(Shown("SetOk"));
		Assert.True(Shown("PauseButton"));
		Play.Frames(10);
		Assert.Equal(1f, Play.Get<Slider>("SoundBar").value);
		Play.Frames(5);
		Assert.Equal(1f, sounds.SfxVolume);
		Play.Frames(15);
		Assert.True(Shown("TutNext"));
		Assert.False(Shown("LeftPanel") || Shown("SetOk"));
		Assert.Equal("Move", Play.Get<Image>("TutPage").sprite.name);
		Play.Frames(7);
		Assert.Equal("Jump", Play.Get<Image>("TutPage").sprite.name);
		Play.Frames(8);
		Assert.False(Shown("TutPage"));
		Assert.True(Shown("LeftPanel"));
		Play.Frames(10);
		string time = Play.Get<Text>("TimeText").text;
		// The pause sets timeScale to 0, so TimeText must not change over 120 frames.
		Assert.Equal(0f, Time.timeScale);
		Play.Frames(120);
		Assert.Equal(time, Play.Get<Text>("TimeText").text);
		Play.Frames(110);
		Assert.Equal(1f, Time.timeScale);
		Assert.NotEqual(time, Play.Get<Text>("TimeText").text);
		Play.Frames(25);
		Assert.True(Shown("QpYes"));
		Play.Frames(5);
		Assert.False(Shown("QpYes"));
		Assert.Equal(3, GameManager.Instance.Lifes);
		// Lives drop from 3 to 2 only after 20 frames following the confirm, together with the map
		// request.
		Play.Frames(20);
		Assert.Equal(2, GameManager.Instance.Lifes);
		Assert.Contains("World map", Engine.AskedScenes);
	}

	[Fact]
	public void MuteTwiceGivesBackTheSliderValueTheOkApplies()
	{
		Play.Objects("settings.scene");
		Play.Frames(2);
		UISetting setting = Play.Get<UISetting>("Setting");
		UIManager.Instance.SetActiveUISetting(true);
		Play.Frames(1);
		// With the slider at 0.4, muting shows 1, unmuting gives back 0.4, and OK sets MusicVolume
		// to 0.6.
		Play.Get<Slider>("MusicBar").value = 0.4f;
		setting.UIButtonMusic();
		Play.Frames(1);
		Assert.Equal(1f, Play.Get<Slider>("MusicBar").value);
		setting.UIButtonMusic();
		setting.UIButtonOK();
		Play.Frames(1);
		Assert.Equal(0.6f, PersistentSingleton<SoundsManager>.Instance.MusicVolume, 3);
		Assert.Equal("MusicOn", setting.ButtonMusic.GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void RetryRespawnsAtTheStartThenAtTheCheckpointAndGameOverResetsAndGoesToTheMap()
	{
		Play.File("death.scene");
		Play.Frames(150);
		Assert.True(Shown("Retry") && On("DieWhite"));
		Assert.Equal(2, GameManager.Instance.Lifes);
		Play.Frames(11);
		Assert.False(Player.BehaviorState.IsDead);
		Assert.False(Shown("Retry"));
		Assert.Equal(0f, Player.transform.position.x, 2);
		Play.Frames(160);
		Assert.False(Player.BehaviorState.IsDead);
		Assert.Equal(6f, Player.transform.position.x, 2);
		Play.Frames(119);
		Assert.True(Shown("BackButton"));
		Assert.Equal("Score: 700", Play.Get<Text>("OverScore").text);
		Assert.Equal(0, GameManager.Instance.Lifes);
		Play.Frames(36);
		Assert.Equal(3, GameManager.Instance.Lifes);
		Assert.Equal(0, GameManager.Instance.Points);
		Assert.Equal(1, PlayerPrefs.GetInt("NumberUnlock"));
		Assert.Contains("World map", Engine.AskedScenes);
	}

	[Fact]
	public void AnEnemyShotThatTakesTheLastHealthKillsThePlayer()
	{
		// The replacement inserts an enemy shot at x 1.5 before the Ground line and keeps that
		// line. The player walks into it with health 1.
		Level("death.scene", "object Ground layer=8", "object Shot tag=ProjectileEnemy pos=1.5,0\n  BoxCollider2D size=0.3,0.3 isTrigger=true\nobject Ground layer=8");
		Play.Frames(2);
		Player.Health = 1;
		Player.SetHorizontalMove(1f);
		Play.Frames(40);
		Assert.True(Player.BehaviorState.IsDead);
		Assert.Equal(2, GameManager.Instance.Lifes);
	}

	[Fact]
	public void GameOverWaitsHalfASecondThenUnlocksUpToTheLastBeatenBoss()
	{
		Play.Objects("death.scene", "Lifes=1;Boss=4;NumberUnlock=27;Coin=9;StatusPlayer=2");
		Play.Frames(2);
		Player.EnemyKillPlayer();
		Play.Frames(110);
		Assert.True(Shown("BackButton"));
		Assert.False(Shown("Retry"));
		Play.Get<UIGameOver>("GameOver").BackToMap();
		// For 20 frames after BackToMap nothing is saved or requested. By frame 30, Boss 4 has
		// turned NumberUnlock 27 into 24, coins are 0, lives 3, and one map request is made.
		Play.Frames(20);
		Assert.Equal(27, PlayerPrefs.GetInt("NumberUnlock"));
		Assert.Empty(Engine.AskedScenes);
		Play.Frames(10);
		Assert.Equal(24, PlayerPrefs.GetInt("NumberUnlock"));
		Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
		Assert.Equal(3, PlayerPrefs.GetInt("Lifes"));
		Assert.Equal(new[] { "World map" }, Engine.AskedScenes);
	}

	[Fact]
	public void QuitFromTheDeathDialogGoesToTheMap()
	{
		Play.Objects("death.scene");
		Play.Frames(2);
		Player.EnemyKillPlayer();
		Play.Frames(110);
		Play.Get<UIPlayerDie>("PlayerDie").QuitMap();
		// QuitMap requests the map in the same call, with no frame run in between.
		Assert.Equal(new[] { "World map" }, Engine.AskedScenes);
	}
}
