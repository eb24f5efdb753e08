/*
 * Checks how BonusesManager sums bonuses per type into its money and premium totals; the assembly
 * attribute runs every test in sequence, since the engine tests share static state.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BonusesTests
{
	[Fact]
	public void AddBonusesSumsRepeatedCallsPerTypeAndClampsNegativeTotals()
	{
		var bonuses = new BonusesManager();
		bonuses.AddBonus(BonusesManager.MissionBonus.TARGETDESTROYED, 100);
		bonuses.AddBonus(BonusesManager.MissionBonus.TARGETDESTROYED, new BonusesManager.BonusValue(50, 3));
		bonuses.AddBonus(BonusesManager.MissionBonus.ENEMY, new BonusesManager.BonusValue(0, -10));
		bonuses.AddBonuses();
		Assert.Equal(150, bonuses.GetBonus(BonusesManager.MissionBonus.TARGETDESTROYED).money);
		Assert.Equal(150, bonuses.result);
		// Premium is 3 + -10 = -7, which comes out as 0.
		Assert.Equal(0, bonuses.resultPremium);

		bonuses.AddBonus(BonusesManager.MissionBonus.CIVILIANS, -500);
		bonuses.AddBonuses();
		Assert.Equal(0, bonuses.result);
	}
}
