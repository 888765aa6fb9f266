/*
 * Tests persistence and start-up bookkeeping: saving on quit and restoring on restart, the offline
 * reward tip, interstitials after closing a tip, the fixed test archive, and the count of login
 * days. Play.start gives each test its own save folder, and Play.restart reuses it, which lets a
 * quit followed by a restart see the written file.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveTests
{
	static Archive awayTenMinutes()
	{
		Archive a = Play.save(2, 1);
		a.lastOffLineTime = DateTime.Now.AddMinutes(-10).Ticks;
		return a;
	}

	[Fact]
	public void quitSavesAndTheNextStartRestoresTheState()
	{
		Play.start();
		GameMgr g = GameMgr.getInst();
		g.gold = 1234;
		g.guideIndex = 3;
		g.createBuffByAds(500);
		g.getEngineInfo(1).lv = 7;
		// The quit message triggers the save that the restart then reads.
		Player.SendToAll("OnApplicationQuit", null);
		Play.restart();
		g = GameMgr.getInst();
		Assert.Equal(new BigInteger(1234), g.gold);
		Assert.Equal(3, g.guideIndex);
		Assert.Equal(7, g.getEngineInfo(1).lv);
		Assert.Single(g.buffLst);
		// Gold was assigned directly rather than through addGold, so no experience was gained and
		// needExp is still the level-1 value of 30; loginNum counts both starts.
		Assert.Equal(2, g.loginNum);
		Assert.Equal(30 - 0, g.needExp.IntValue());
	}

	[Theory]
	[InlineData("sureButton", false, 250)]
	[InlineData("sureButton2", false, 500)]
	[InlineData("sureButtonVIP", true, 750)]
	public void tenMinutesAwayOpensTheOfflineTipAndEachButtonPaysItsMultiple(string button, bool vip, int paid)
	{
		Archive a = awayTenMinutes();
		a.subscriptionState = vip;
		Play.start(a);
		// Ten minutes, or 600 seconds, earn 250; the three buttons pay 1×, 2× and, for
		// subscribers, 3× that amount.
		Assert.Equal(new BigInteger(250), GameMgr.getInst().getOffLineGold(600));
		Assert.True(GameUIMgr.getInst().havaTip());
		Assert.Contains("Canvas/tipUI/tip/earnTxt: $250", Play.run("screen"));
		Play.run("click Canvas/tipUI/tip/" + button);
		Assert.Equal(new BigInteger(paid), GameMgr.getInst().gold);
	}

	[Fact]
	public void interstitialsAreSpacedByNinetySecondsAndSkippedWithoutAds()
	{
		Play.start(Play.save(2, 1));
		List<int> states = new List<int>();
		Action collect = () =>
		{
			GameUIMgr.getInst().openTip(TipType.offLineTip, s => states.Add(s), 600);
			Play.run("click Canvas/tipUI/tip/sureButton");
			Player.Run(0.2f);
		};
		collect();
		collect();
		GameMgr.getInst().preInterstitialAdsTimes = GameDataUtils.getCurDayTotalSeconds() - 90;
		GameMgr.getInst().isRemoveAds = true;
		collect();
		// Each close reports 11 first and then a result: 2 for the first close, 0 for the
		// immediate second, and 1 once ads are removed, even though 90 seconds have passed.
		Assert.Equal(new[] { 11, 2, 11, 0, 11, 1 }, states);
	}

	[Fact]
	public void testModeBuildsItsFixedArchive()
	{
		Player.Reset();
		GameConsole.isTest = true;
		Player.LoadScene("loading");
		Player.Run(0.5f);
		GameConsole.isTest = false;
		Assert.Equal(100, GameMgr.getInst().level);
		Assert.Equal(5, GameMgr.getInst().maxUnlockEngineID);
		Assert.Equal("156185611253541321161815435163541354397565960", GameMgr.getInst().gold.ToString());
		Assert.Equal(0, Player.errors);
	}

	[Fact]
	public void firstLoginAndLaterDaysAreCounted()
	{
		Play.start();
		Archive first = ArchiveMgr.getInst().curArchive;
		Assert.Equal(1, first.loginDay);
		Assert.True(GameMgr.getInst().getEngineInfo(1).state == 2);
		Archive a = Play.save(2, 1);
		a.loginDay = 3;
		a.preLoginDay = DateTime.Now.AddDays(-1).ToString("yyyyMMdd");
		a.birthDay = DateTime.Now.AddDays(-3).ToString("yyyyMMdd");
		Play.start(a);
		Assert.Equal(4, ArchiveMgr.getInst().curArchive.loginDay);
		Assert.Equal(GameDataUtils.getCurDayString(), ArchiveMgr.getInst().curArchive.preLoginDay);
	}
}
