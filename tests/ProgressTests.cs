/*
 * Tests levelling, line unlocking, per-line upgrades and the price formulas through GameMgr and
 * the EngineUI buttons, which are found by hierarchy path. Most tests build a save, run a few
 * frames so the UI settles, and then press buttons through Play.run. They then compare gold,
 * level, velocity and productivity with the GameMgr formulas.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressTests
{
	const string line2 = "BeltScroll/line(Clone)[1]/EngineUI/canLock(Clone)/";
	const string row1 = "BeltScroll/line(Clone)[0]/EngineUI/upBtnTr/oneUpUI/";

	static Archive withLockedLine(int level, int unlocked, string gold)
	{
		Archive a = Play.save(level, unlocked);
		a.gold = gold;
		a.engineDic.Add(unlocked + 1, new EngineInfo { id = unlocked + 1, lv = 1 });
		return a;
	}

	[Fact]
	public void filledExpLevelsUpOpensTheTipAndOffersTheNextLine()
	{
		Play.start();
		// A fresh start needs 30 experience for level 1, and gold added through addGold counts
		// toward it, so 30 gold reaches level 2.
		GameMgr.getInst().addGold(30);
		Assert.Equal(2, GameMgr.getInst().level);
		Assert.True(GameUIMgr.getInst().havaTip());
		Assert.Contains("Level up", Play.run("screen"));
		Assert.Contains(line2 + "moneyBtn/Text: $200", Play.run("screen"));
	}

	[Fact]
	public void levelUpWaitsUntilTheOpenTipIsTaken()
	{
		Archive a = Play.save(2, 1);
		a.needExp = "100";
		Play.start(a);
		GameMgr g = GameMgr.getInst();
		GameUIMgr.getInst().eventUI.showEventBar(gameEventType.mysteriousStatue);
		Play.run("click Canvas/eventUI/eventBar");
		// While the tip is open, the 200 gold leaves the level at 2; once the tip is taken, adding
		// 1 more lifts it to 3.
		g.addGold(200);
		Assert.Equal(2, g.level);
		Play.run("click Canvas/tipUI/tip/sureButton");
		Assert.Equal(1, g.mysteriousStatueNum);
		Player.Run(0.2f);
		g.addGold(1);
		Assert.Equal(3, g.level);
		Assert.Contains("Level up", Play.run("screen"));
	}

	[Fact]
	public void unlockingWithGoldChargesThePriceAndCarriesRunningBuffs()
	{
		Play.start(withLockedLine(2, 1, "150"));
		Player.Run(0.6f);
		Assert.Equal(0, Player.errors);
		// Invoking onClick directly skips the interactable check, yet with 150 gold against the
		// 200 price the line stays locked; the console click is refused outright.
		Play.at<Button>(line2 + "moneyBtn").onClick.Invoke();
		Assert.False(Play.line(2).isUnlock());
		Assert.Contains("not interactable", Play.run("click " + line2 + "moneyBtn"));
		GameMgr.getInst().gold = 250;
		BeltScroll.getInst().setSpeedScale(2, 0, true);
		Player.Run(0.6f);
		Play.run("click " + line2 + "moneyBtn");
		Assert.True(Play.line(2).isUnlock());
		// 250 − 200 leaves 50, and the speed scale of 2 set before the purchase already applies to
		// the new line's belt, giving velocity −2.
		Assert.Equal(new BigInteger(50), GameMgr.getInst().gold);
		Assert.Equal(-2f, Play.line(2).beltIn.velocity);
		Assert.Equal(2, GameMgr.getInst().maxUnlockEngineID);
		Player.Run(20);
		Assert.True(Play.line(2).sellCount > 0);
	}

	[Fact]
	public void lockedLineScrolledAwayAndBackThenBoughtMakesAtItsOwnRate()
	{
		Play.start(withLockedLine(2, 1, "200"));
		for (int i = 0; i < 4; i++) Play.run("drag 360 1200 360 100 1");
		Assert.False(Play.line(2).gameObject.activeSelf);
		for (int i = 0; i < 4; i++) Play.run("drag 360 100 360 1200 1");
		Player.Run(0.6f);
		Play.run("click " + line2 + "moneyBtn");
		GameMgr.getInst().upGradeEngine(2, BeltUpType.earn, 19, 0);
		Player.Run(3);
		Assert.Equal(0, Player.errors);
		// Raw items made in the next two seconds, counted as they land on the in-belt.
		List<Mechanism> raw = Play.line(2).beltIn.itemMachines;
		int made = 0;
		for (int f = 0; f < 60; f++)
		{
			int before = raw.Count;
			Player.Step();
			// Only net growth per step is counted, so a step in which as many items leave as
			// arrive adds nothing.
			made += System.Math.Max(0, raw.Count - before);
		}
		// The upper bound treats productivity as items per 60 seconds with integer division; for
		// example, 44 gives 88 / 60 = 1, so at most 2.
		Assert.InRange(made, 1, 2 * Play.line(2).productivity / 60 + 1);
	}

	[Fact]
	public void threeAdsUnlockALineFromTheThirdOn()
	{
		Play.start(withLockedLine(3, 2, "0"));
		string ads = "click BeltScroll/line(Clone)[2]/EngineUI/canLock(Clone)/adsBtn";
		Player.Run(0.6f);
		// Lines waiting to be bought or locked show no upgrade buttons.
		Assert.DoesNotContain("line(Clone)[2]/EngineUI/upBtnTr", Play.run("screen"));
		Assert.DoesNotContain("line(Clone)[3]/EngineUI/upBtnTr", Play.run("screen"));
		Play.run(ads);
		Play.run(ads);
		Assert.False(Play.line(3).isUnlock());
		Play.run(ads);
		Assert.True(Play.line(3).isUnlock());
		Assert.Contains("line(Clone)[2]/EngineUI/upBtnTr/adsUpBtn", Play.run("screen"));
	}

	[Fact]
	public void levelUpPanelBuysOneLevelAndStopsAtMax()
	{
		Play.start(Play.save(2, 1));
		GameMgr.getInst().gold = 100;
		Play.run("click BeltScroll/line(Clone)[0]/EngineUI/upBtnTr/beltUpBtn");
		Player.Run(0.1f);
		Play.run("click Canvas/beltLevelUpUI/bg/upButton");
		Assert.Equal(2, Play.line(1).getInfo().lv);
		Assert.Equal(GameMgr.getInst().getSellPrice(1, 2), Play.line(1).sellPrice);
		Assert.Equal(GameMgr.getInst().getProductivity(2), Play.line(1).productivity);
		// 100 − 95 means 5 was charged for level 2; the panel then shows $22 for the following
		// level.
		Assert.Equal(new BigInteger(95), GameMgr.getInst().gold);
		Assert.Equal("$22", Play.at<Text>("Canvas/beltLevelUpUI/bg/goldText").text);
		Play.line(1).getInfo().lv = 99;
		GameMgr.getInst().gold = new BigInteger("1000000000", 10);
		GameUIMgr.getInst().beltLevelUpUI.updateUI();
		Play.run("click Canvas/beltLevelUpUI/bg/upButton");
		// From 99, one purchase reaches the cap of 100, after which the price reads Max and the
		// button is disabled.
		Assert.Equal(100, Play.line(1).getInfo().lv);
		Assert.Equal("Max", Play.at<Text>("Canvas/beltLevelUpUI/bg/goldText").text);
		Assert.False(Play.at<Button>("Canvas/beltLevelUpUI/bg/upButton").interactable);
	}

	[Fact]
	public void adUpgradeGivesThreeLevelsClampedAtMax()
	{
		Play.start(Play.save(3, 3));
		Engine line = Play.line(3);
		Play.run("click BeltScroll/line(Clone)[2]/EngineUI/upBtnTr/adsUpBtn");
		Assert.Equal(4, line.getInfo().lv);
		Assert.Equal(GameMgr.getInst().getBeltSpeed(4), line.beltIn.velocity);
		Assert.Equal(GameMgr.getInst().getProductivity(4), line.productivity);
		line.getInfo().lv = 98;
		Play.run("click BeltScroll/line(Clone)[2]/EngineUI/upBtnTr/adsUpBtn");
		Assert.Equal(100, line.getInfo().lv);
	}

	[Theory]
	[InlineData(224, true, "3")]
	[InlineData(92, false, "")]
	public void bulkRowShowsFromThreeAffordableLevels(int gold, bool shown, string count)
	{
		Play.start(Play.save(2, 1));
		GameMgr.getInst().gold = gold;
		Player.Run(0.5f);
		Play.run("click " + row1 + "upBtn");
		// With 224 gold the row offers three levels; with 92 it stays hidden and its count text is
		// empty.
		Assert.Equal(shown, GameConsole.find(row1 + "upBtnMore").activeSelf);
		Assert.Equal(count, Play.at<Text>(row1 + "upBtnMore/priceMoreNumTxt").text);
	}

	[Fact]
	public void priceAndSpeedRules()
	{
		Play.start();
		GameMgr g = GameMgr.getInst();
		Assert.Equal(new BigInteger(550), g.getBeltUpNeedGold(1, BeltUpType.belt, 3));
		Assert.Equal(new BigInteger(55000), g.getBeltUpNeedGold(3, BeltUpType.belt, 3));
		Assert.Equal(new BigInteger(75), g.getBeltUpNeedGold(1, BeltUpType.productivity, 2));
		Assert.Equal(new BigInteger(22), g.getBeltUpNeedGold(1, BeltUpType.beltSpeed, 2));
		Assert.Equal(new BigInteger(5), g.getSellPrice(1, 1));
		Assert.Equal(new BigInteger(550), g.getSellPrice(3, 2));
		Assert.Equal(44, g.getProductivity(5));
		Assert.Equal(-0.638f, g.getBeltSpeed(1), 4);
	}

	[Fact]
	public void isCanUnlockEngineBranches()
	{
		Play.start(withLockedLine(2, 1, "0"));
		GameMgr g = GameMgr.getInst();
		Assert.True(g.isCanUnlockEngine(1));
		Assert.True(g.isCanUnlockEngine(2));
		g.createEngineInfo(3);
		Assert.False(g.isCanUnlockEngine(3));
		g.createEngineInfo(7);
		Assert.True(g.isCanUnlockEngine(7));
		// Id 9 has no created info, so the lookup throws instead of returning false; 7 was created
		// and passes, while 3 was created and does not.
		Assert.Throws<KeyNotFoundException>(() => g.isCanUnlockEngine(9));
	}
}
