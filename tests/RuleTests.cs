/*
 * Checks two rules directly: no shuffled cube pool opens on its target sprite, and an angle
 * exactly on a balance limit still counts as balanced.
 */
using VALDAFEN;
using Xunit;
using static Play;

public class RuleTests
{
	[Fact]
	public void TheShuffleNeverOpensAPoolOnItsTarget()
	{
		Load(Scenes.Game);
		var data = UnitySingleton<MovementGamePhaseData>.Instance;
		// The 200 draws cycle through the iterations.
		for (var draw = 0; draw < 200; draw++)
		{
			Assert.All(data.GetSpriteCombinaison(draw % data.IterationCount).combinaison, pool => Assert.NotEqual(pool.sprite, pool.pool[0]));
		}
	}

	[Fact]
	public void AnAngleOnEitherLimitIsStillBalanced()
	{
		Assert.True(BalanceGamePhase.IsAngleBetween(-30, -30, 30));
		Assert.True(BalanceGamePhase.IsAngleBetween(30, -30, 30));
		Assert.False(BalanceGamePhase.IsAngleBetween(30.5f, -30, 30));
	}
}
