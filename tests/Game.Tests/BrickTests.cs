/*
 * Checks the brick kinds three ways: bumps from below in played scenes, contacts from tagged
 * trigger boxes, and which items come out and how many. A brick counts as spent when its bottom
 * object is gone and its animator shows the BrickDisable clip, and Count proves an item came out
 * exactly once.
 */
using UnityEngine;
using Xunit;

public class BrickTests
{
	static MainCharacter Player { get { return Play.Get<MainCharacter>("Player"); } }

	/// <summary>
	/// Null while the animator has no current clip, as the gold brick shows before it is spent.
	/// </summary>
	static string Clip(string name)
	{
		return Play.Get<tk2dSpriteAnimator>(name).CurrentClip;
	}

	// how many live objects bear the name (each is renamed once counted)
	static int Count(string name)
	{
		int n = 0;
		GameObject found;
		// GameObject.Find returns only active objects, and each rename takes one out of the
		// search: two Coin(Clone) give find, rename, find, rename, then null, so 2; a second Count
		// of the same name returns 0.
		while ((found = GameObject.Find(name)) != null) {
			found.name = name + "#";
			n++;
		}
		return n;
	}

	/// <summary>
	/// Unlike the boss helper, it adds a kinematic Rigidbody2D, so its trigger contacts register
	/// even against colliders without a body.
	/// </summary>
	static GameObject Touch(string tag, Vector3 at)
	{
		GameObject thing = new GameObject(tag);
		thing.tag = tag;
		thing.transform.position = at;
		thing.AddComponent<BoxCollider2D>().isTrigger = true;
		thing.AddComponent<Rigidbody2D>().isKinematic = true;
		return thing;
	}

	[Fact]
	public void BumpedBricksGiveTheirItemsThenAreSpent()
	{
		Play.File("brick-item.scene");
		Play.Frames(20);
		Assert.True(Play.Find("BrickA").transform.position.y > 1.6f, "bounces");
		Play.Frames(2);
		Assert.Equal(0f, Play.Find("Candy(Clone)").transform.position.x);
		Assert.Null(Play.Find("BottomA"));
		Assert.Equal("BrickDisable", Clip("BrickA"));
		Play.Frames(78);
		// x on the bottom object counts bumps; one so far, and that bump from below also kills the
		// walker standing on the brick.
		Assert.Equal(1, Play.Get<check_brickdisable>("BottomB").x);
		Assert.NotNull(Play.Find("Coin(Clone)"));
		Assert.True(Play.Get<EnemyE04>("Walker").EnemyState.Die1, "the bump kills the walker on top");
		Play.Frames(110);
		Assert.Null(Play.Find("BottomB"));
		Assert.Equal("BrickDisable", Clip("BrickB"));
		Assert.NotNull(Play.Find("Lolly(Clone)"));
		Play.Frames(150);
		Assert.Equal(1, Player.status);
		// The totals after the played run: status 1 and 1050 points.
		Assert.Equal(1050, GameManager.Instance.Points);
	}

	[Fact]
	public void ABrickThatChecksTheSizeGivesABigPlayerItsSecondItemOnce()
	{
		Play.Objects("brick-item.scene");
		Play.Frames(2);
		// status is set to 1 by hand and the player placed under the brick at x 6; two jumps 60
		// frames apart give one Chilli and no Lolly, so the second bump yields nothing more.
		Player.status = 1;
		Player.transform.position = new Vector3(6f, -0.1f, 0f);
		Play.Frames(5);
		Player.JumpStart();
		Play.Frames(60);
		Player.JumpStart();
		Play.Frames(60);
		Assert.Equal(1, Count("Chilli(Clone)"));
		Assert.Null(Play.Find("Lolly(Clone)"));
	}

	[Fact]
	public void ABlastOrAKillAgainstABrickGivesItsItemsUntilItIsSpent()
	{
		Play.Objects("brick-item.scene");
		Play.Frames(2);
		// A Boom box and then a Kill box at the same spot each give one item, the Kill one
		// spending the brick; the third box must give nothing, which Count shows as one Coin and
		// one Candy.
		GameObject boom = Touch("Boom", new Vector3(3f, 1.5f, 0f));
		Play.Frames(8);
		Assert.NotNull(Play.Find("Coin(Clone)"));
		Assert.True(Play.Find("BrickB").transform.position.y > 1.5f, "bounces");
		Object.Destroy(boom);
		Play.Frames(20);
		GameObject kill = Touch("Kill", new Vector3(3f, 1.5f, 0f));
		Play.Frames(8);
		Assert.NotNull(Play.Find("Candy(Clone)"));
		Assert.Equal("BrickDisable", Clip("BrickB"));
		Object.Destroy(kill);
		Play.Frames(20);
		Touch("Boom", new Vector3(3f, 1.5f, 0f));
		Play.Frames(8);
		Assert.Equal(1, Count("Coin(Clone)"));
		Assert.Equal(1, Count("Candy(Clone)"));
		Assert.DoesNotContain("ERROR", Play.Log.ToString());
	}

	[Fact]
	public void ABreakableBrickOnlyBouncesForASmallPlayerAndShattersForABigOne()
	{
		Play.File("brick-frag.scene");
		Play.Frames(20);
		Assert.True(Play.Find("BrickA").transform.position.y > 2f, "bounces");
		Play.Frames(68);
		Assert.NotNull(Play.Find("BrickA"));
		Assert.Equal(1, Player.status);
		Play.Frames(22);
		// A big player's bump shatters BrickB into exactly four Frag clones, while the small one
		// only bounced BrickA.
		Assert.Equal(4, Count("Frag(Clone)"));
		Play.Frames(30);
		Assert.Null(Play.Find("BrickB"));
	}

	[Theory]
	[InlineData("Boom")]
	[InlineData("Kill")]
	[InlineData("BomBoss")]
	[InlineData("RunFast")]
	public void ABlastAKillOrARunningEnemyShattersABreakableBrickOnce(string tag)
	{
		Play.Objects("brick-frag.scene");
		Play.Frames(2);
		// The tagged box and a second Kill box just above it touch the brick in the same frames;
		// still only four frags means it shattered once.
		Touch(tag, new Vector3(0f, 2f, 0f));
		Touch("Kill", new Vector3(0f, 2.3f, 0f));
		Play.Frames(6);
		Assert.Null(Play.Find("BrickA"));
		Assert.Equal(4, Count("Frag(Clone)"));
	}

	[Fact]
	public void AGoldBrickGivesACoinForEachBumpThenIsSpent()
	{
		Play.File("brick-gold.scene");
		Play.Frames(30);
		// The first coin appears at (0, 3.15, 0) while Clip is still null; by frame 80 there are
		// two coins and the brick shows BrickDisable.
		Assert.Equal(new Vector3(0f, 3.15f, 0f), Play.Find("Coin(Clone)").transform.position);
		Assert.Null(Clip("GoldBrick"));
		Play.Frames(50);
		Assert.Equal(2, Count("Coin(Clone)"));
		Assert.Null(Play.Find("GoldBottom"));
		Assert.Equal("BrickDisable", Clip("GoldBrick"));
	}

	[Fact]
	public void AHiddenBlockAppearsWhenJumpedIntoFromBelowOnly()
	{
		Play.File("brick-invisible.scene");
		Play.Frames(20);
		// A jump from below reveals HiddenA as a Shown clone that bounces and settles at y 2,
		// while HiddenB stays hidden.
		Assert.Equal(new Vector3(0f, 2.5f, 0f), Play.Find("Coin(Clone)").transform.position);
		Assert.True(Play.Find("Shown(Clone)").transform.position.y > 2f, "bounces");
		Play.Frames(40);
		Assert.Equal(2f, Play.Find("Shown(Clone)").transform.position.y, 2);
		Assert.Null(Play.Find("HiddenA"));
		Play.Frames(50);
		Assert.NotNull(Play.Find("HiddenB"));
		Assert.Equal(1, Count("Shown(Clone)"));
	}

	[Fact]
	public void AHiddenBlockStaysHiddenForAPlayerFallingThroughIt()
	{
		Play.Objects("brick-invisible.scene");
		Play.Frames(2);
		// Dropped from y 4 onto the hidden block's spot; landing below 0 with no Shown clone shows
		// the block reacts only to a jump from below.
		Player.transform.position = new Vector3(0f, 4f, 0f);
		Play.Frames(60);
		Assert.True(Player.transform.position.y < 0f, "landed");
		Assert.NotNull(Play.Find("HiddenA"));
		Assert.Null(Play.Find("Shown(Clone)"));
	}
}
