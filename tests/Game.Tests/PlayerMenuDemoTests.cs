/*
 * Runs the menu scene one Engine.Step at a time with no input and checks that the demo character
 * runs right, jumps above y 2, crouches, throws a fireball, comes back left and asks for the World
 * map scene.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

public class PlayerMenuDemoTests
{
	[Fact]
	public void TheMenuCharacterRunsJumpsCrouchesAndThrowsFireOnItsOwn()
	{
		Play.File(Path.Combine("..", "example", "menu.scene"));
		MainCharacter player = Play.Get<MainCharacter>("Player");
		float maxX = float.MinValue, maxY = float.MinValue;
		bool crouched = false, fired = false;
		// each flag stays set once seen, so a crouch or fireball in any one of the 460 frames
		// counts
		for (int i = 0; i < 460; i++) {
			Engine.Step();
			Vector3 p = player.transform.position;
			maxX = System.Math.Max(maxX, p.x);
			maxY = System.Math.Max(maxY, p.y);
			crouched |= player.BehaviorState.Crouching;
			fired |= GameObject.Find("Fireball(Clone)") != null;
			if (i == 49) {
				Assert.True(p.x > 5f, "runs right for a second");
			}
		}
		Assert.True(maxY > 2f, "jumps");
		Assert.True(crouched, "crouches");
		Assert.True(fired, "throws a fireball");
		Assert.True(player.transform.position.x < maxX - 5f, "comes back left");
		Assert.Contains("World map", Engine.AskedScenes);
	}
}
