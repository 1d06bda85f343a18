using System.Linq;
using UnityEngine;
using Xunit;
using EvvaRio;

// Each enemy of stage row 1 attacks a player standing on its lane and kills with its death type; a skill can absorb an attack.
public class EnemyTests : MapFixture
{
	// From the lotus (lane 6) forward to the lane, then standing there; the swordsman's lane (18, on its own clock) is
	// passed outside its cells.
	void StandOn(int lane, float seconds)
	{
		OntoTheLotus();
		for (int z = 6; z < lane; z++)
		{
			if (z == 17 && lane > 18) sh.Run("swipe left");
			sh.Run("tap");
		}
		sh.Run("wait " + seconds);
	}

	void DiedOf(int deathType, string saved)
	{
		Assert.False(Me().GetIsActive());
		Assert.Equal(deathType, Me().GetDeathTypeID());
		Assert.Contains(saved + "=1\n", sh.Run("prefs"));
	}

	[Fact]
	public void TheLineMagiciansWindDragsThePlayerAndKills()
	{
		Run();
		StandOn(9, 4);
		Assert.True(At("Player").x > 1);
		DiedOf(Common.deadTypeWind, "DieTypeWind");
	}

	[Fact]
	public void TheBowmansArrowKills()
	{
		Run();
		StandOn(12, 4);
		DiedOf(Common.deadTypeArrow, "DieTypeArrow");
	}

	[Fact]
	public void TheRangeMagiciansSpotsStrikeWithThunder()
	{
		Run();
		StandOn(15, 4);
		DiedOf(Common.deadTypeMagicThunder, "DieTypeThunder");
	}

	[Fact]
	public void TheHomingShotKillsWithFlame()
	{
		Run();
		StandOn(21, 4);
		DiedOf(Common.deadTypeMagicFlame, "DieTypeFlame");
	}

	[Fact]
	public void TheSwordsmanSlashesItsNeighbouringCells()
	{
		Run();
		StandOn(18, 4);
		DiedOf(Common.deadTypeSlash, "DieTypeSlash");
	}

	[Fact]
	public void InStandardModeTheArrowSkillAbsorbsOneArrowThenTheNextKills()
	{
		Run(true, ("opneSkillCount", 1), ("opneSkillCharacter0", 101), ("skillOpenTutorial", 1));
		StandOn(12, 0);
		for (int i = 0; i < 150 && GameObject.Find("SkillGrey") == null; i++) Engine.Step(Shell.Frame);	// the skill's break shows the grey cover
		Assert.NotNull(GameObject.Find("SkillGrey"));
		Assert.True(Me().GetIsActive());
		Do("wait 2");
		DiedOf(Common.deadTypeArrow, "DieTypeArrow");
	}

	[Fact]
	public void AnInstantItemOfTheAttacksKindAbsorbsOneStrike()
	{
		Run();
		StandOn(15, 0);
		Me().SetItemStatus(InstantItem.GetInstantItemList().Find(i => i.DisableAttack == Common.uselessTypeThunder));
		for (int i = 0; i < 150 && Me().GetItemStatus().DisableAttack != 0; i++) Engine.Step(Shell.Frame);	// used up, the item is cleared
		Assert.Equal(0, Me().GetItemStatus().DisableAttack);
		Assert.True(Me().GetIsActive());
	}
}
