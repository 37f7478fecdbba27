/*
 * Checks shots: in the scripted scene a fireball bursts with FireDie on a wall and is removed
 * while number reaches 2; unscripted, status 4 throws an Iceball and status 0 throws none.
 */
using UnityEngine;
using Xunit;

public class PlayerShootTests
{
	static MainCharacter Player { get { return Play.Get<MainCharacter>("Player"); } }

	[Fact]
	public void FireballsBurstOnAWallAndComeBackAsShots()
	{
		Play.File("shoot.scene");
		Play.Frames(21);
		Assert.Equal(0, Player.number);
		Play.Frames(9);
		Assert.Equal("Fire", Play.Get<ProjectileB>("Fireball(Clone)").NameProjectile);
		Play.Frames(22);
		Assert.Equal("FireDie", Play.Get<tk2dSpriteAnimator>("FireSprite").CurrentClip);
		Play.Frames(48);
		Assert.Null(Play.Find("Fireball(Clone)"));
		Assert.Equal(2, Player.number);
	}

	[Fact]
	public void IceStatusThrowsIceballsAndASmallPlayerNone()
	{
		Play.Objects("shoot.scene");
		Play.Frames(5);
		Player.status = 4;
		Player.Shotting();
		Play.Frames(2);
		Assert.Equal("Ice", Play.Get<ProjectileB>("Iceball(Clone)").NameProjectile);
		// after the ice shot number is 1, and a small player's Shotting leaves it there
		Player.status = 0;
		Play.Frames(10);
		Player.Shotting();
		Play.Frames(2);
		Assert.Equal(1, Player.number);
	}
}
