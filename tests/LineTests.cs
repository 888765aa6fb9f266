/*
 * Tests boot the game through Play.start and then drive one production line (Engine) and GameMgr
 * directly, reading results from GameMgr, the line's belts and its Animator. Each start uses a
 * fresh save folder, so gold, level and lines begin from the defaults or from the Archive passed
 * in. After the longer runs, Player.errors must stay at zero.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LineTests
{
	[Fact]
	public void startLoadsTablesThenTheGameScene()
	{
		Play.start();
		Assert.Equal("game", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		GameDataMgr data = GameDataMgr.getInst();
		Assert.Equal("Collect", data.getLanguageTxt(8));
		Assert.Equal(100, data.levelData.allData.Count);
		Assert.Equal("K", data.unitData.getConfigByIndex(1));
		Assert.True(Play.line(1).isUnlock());
		Assert.False(Play.line(2).isUnlock());
		Assert.Equal(1, GameMgr.getInst().level);
		Assert.Equal(0, Player.errors);
	}

	[Fact]
	public void lineAtLevelTwoEarnsGoldWithoutInput()
	{
		Play.start(Play.save(2, 1, 2));
		Player.Run(60);
		Assert.True(GameMgr.getInst().gold > 0);
		// Play.save sets needExp to 1000000, so any drop shows the earned gold was also counted as
		// experience.
		Assert.True(GameMgr.getInst().needExp < 1000000);
		Assert.Equal(0, Player.errors);
	}

	[Fact]
	public void canCreateItemHoldsOneRawItemAtLevelOneAndCapsTheLine()
	{
		Play.start();
		Engine line = Play.line(1);
		Assert.Single(line.beltIn.itemMachines);
		Assert.False(line.canCreateItem());
		line.getInfo().lv = 2;
		Assert.True(line.canCreateItem());
		List<Mechanism> items = line.beltIn.itemMachines;
		while (line.getTotalItemNum() < line.maxNumItem) items.Add(items[0]);
		// The loop above filled the total to exactly maxNumItem with repeats of the first item,
		// and creation is still allowed here; one item more makes it refused.
		Assert.True(line.canCreateItem());
		items.Add(items[0]);
		Assert.False(line.canCreateItem());
	}

	[Fact]
	public void saleGoldIsPriceTimesScaleTimesSellBuff()
	{
		Play.start();
		Engine line = Play.line(1);
		line.setSellScale(3);
		// With the level-1 price of 5 that getSellPrice(1, 1) gives, scale 3 and the argument 2
		// give 5 × 3 × 2 = 30.
		line.sellItem(2);
		Assert.Equal(new BigInteger(30), GameMgr.getInst().gold);
		Assert.Contains("$30", Play.run("screen"));
	}

	[Fact]
	public void unitStrings()
	{
		Play.start();
		GameMgr g = GameMgr.getInst();
		BigInteger outOfRange = new BigInteger(10).pow(48);
		Assert.Equal("1M", g.getUnitString(1234567));
		Assert.Equal("999", g.getUnitString(999));
		Assert.Equal(outOfRange.ToString(), g.getUnitString(outOfRange));
		Assert.Equal("1.2M", g.getUnitOnePointString(1234567));
		// A zero first decimal is dropped, so 1034567 shows as 1M rather than 1.0M.
		Assert.Equal("1M", g.getUnitOnePointString(1034567));
		Assert.Equal("999", g.getUnitOnePointString(999));
		Assert.Equal(outOfRange.ToString(), g.getUnitOnePointString(outOfRange));
		Assert.Equal("1,234,567,890", g.getUnitSpaceString(1234567890, 5));
		Assert.Equal("1,234,567,890,123M", g.getUnitSpaceString(new BigInteger("1234567890123456789", 10), 5));
	}

	[Fact]
	public void makeMachinePlaysItsClipThenSwitchesToIdleAtItsEvents()
	{
		Play.start(null, 0.3f);
		Animator ani = Play.line(1).beltIn.GetComponentInChildren<MyAnimationEvent>().GetComponent<Animator>();
		Assert.Equal("makeMachine_1", ani.GetCurrentAnimatorClipInfo(0)[0].clip.name);
		Player.Run(0.5f);
		Assert.Equal("makeMachine_1daiji", ani.GetCurrentAnimatorClipInfo(0)[0].clip.name);
		ani.GetComponent<MyAnimationEvent>().addAniEvent();
		// Replaying the clip after addAniEvent must again end in the idle clip, so the added
		// events are what drive the switch.
		ani.Play("makeMachine_1", 0, 0);
		Player.Run(0.1f);
		Assert.Equal("makeMachine_1daiji", ani.GetCurrentAnimatorClipInfo(0)[0].clip.name);
		// playMakeAni restarts the line's own make animator.
		Play.line(1).playMakeAni();
		Assert.Equal(0f, ani.GetCurrentAnimatorStateInfo(0).normalizedTime);
	}
}
