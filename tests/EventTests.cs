/*
 * Checks the timed buffs that events grant. Each test builds or edits a saved archive, starts the
 * game from it, moves time and clicks through Play, then reads GameMgr's buff list, the BuffItem
 * entries under the event UI and the belts' velocities. A running virus buff shows as a velocity
 * of -2 on both belts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EventTests
{
	/// <summary>
	/// The tests take the number of BuffItem components under the event UI as the number of buffs
	/// on screen.
	/// </summary>
	static BuffItem[] buffItems() { return GameUIMgr.getInst().eventUI.GetComponentsInChildren<BuffItem>(); }

	/// <summary>
	/// totalTime is set equal to times, so each buff made here starts with its whole duration left.
	/// </summary>
	static EventBuffInfo buff(gameEventType type, int times) { return new EventBuffInfo { type = type, times = times, totalTime = times }; }

	[Fact]
	public void eventItemLeavingTheOutBeltGivesTheVirusBuffUntilItsTimeRunsOut()
	{
		Play.start(Play.save(1, 1));
		BeltScroll.getInst().curWaitEventType = gameEventType.virusAccelerate;
		Play.run("wait 4");
		Engine line = Play.line(1);
		Assert.Contains(line.beltOut.itemMachines, m => m is BeltItemEvent);
		Play.run("wait 5");
		Assert.Equal("", Play.run("click Canvas/eventUI/eventBar"));
		Assert.Equal("", Play.run("click Canvas/tipUI/tip/sureButton"));
		Play.run("wait 1");
		Assert.Equal(1, GameMgr.getInst().virusAccelerateNum);
		Assert.Single(buffItems());
		Assert.Equal(-2f, line.beltIn.velocity);
		Assert.Equal(-2f, line.beltOut.velocity);
		Animator huosai = line.beltIn.GetComponentInChildren<Huosai>().GetComponent<Animator>();
		Assert.Equal("huosai_1", huosai.currentClip.name);
		// After the 60 second virus buff runs out, its entry goes, the in belt stops and the out
		// belt returns to the speed getBeltSpeed gives for 1.
		Play.run("wait 60");
		Assert.Empty(GameMgr.getInst().buffLst);
		Assert.Empty(buffItems());
		Assert.Equal("huosai", huosai.currentClip.name);
		Assert.Equal(0f, line.beltIn.velocity);
		Assert.Equal(GameMgr.getInst().getBeltSpeed(1), line.beltOut.velocity);
	}

	[Fact]
	public void aBuffsEffectLastsUntilTheLastBuffOfItsTypeEnds()
	{
		Archive a = Play.save(1, 1, 2);
		a.buffLst = new List<EventBuffInfo> { buff(gameEventType.virusAccelerate, 10), buff(gameEventType.virusAccelerate, 50) };
		Play.start(a);
		Engine line = Play.line(1);
		// At 12 seconds the 10 second buff is gone, but the belts stay reversed because the 50
		// second buff of the same type is still running.
		Play.run("wait 12");
		Assert.Single(GameMgr.getInst().buffLst);
		Assert.Equal(-2f, line.beltIn.velocity);
		Assert.Equal(-2f, line.beltOut.velocity);
		// By 52 seconds the second buff has ended too, and the out belt takes the speed
		// getBeltSpeed gives for 2.
		Play.run("wait 40");
		Assert.Empty(GameMgr.getInst().buffLst);
		Assert.Equal(GameMgr.getInst().getBeltSpeed(2), line.beltOut.velocity);
	}

	[Fact]
	public void onlyVirusProductivityAndGiftGiveTimedBuffs()
	{
		Play.start(Play.save(1, 1));
		GameMgr g = GameMgr.getInst();
		Assert.Equal(60, g.createBuff(gameEventType.virusAccelerate).times);
		Assert.Equal(30, g.createBuff(gameEventType.productivityAccelerate).times);
		Assert.Equal(60, g.createBuff(gameEventType.mysteriousGift).times);
		Assert.Null(g.createBuff(gameEventType.superAccelerate));
		Assert.Null(g.createBuff(gameEventType.mysteriousStatue));
		Assert.Null(g.createBuff(gameEventType.ads));
		// The statue's tip pays 600 seconds of the top line's output, and no buff comes of it.
		GameUIMgr.getInst().eventUI.showEventBar(gameEventType.mysteriousStatue);
		Play.run("click Canvas/eventUI/eventBar");
		Play.run("click Canvas/tipUI/tip/sureButton");
		Assert.Equal(g.getOffLineGold(600), g.gold);
		Assert.Equal(1, g.mysteriousStatueNum);
		// The three createBuff calls that returned a buff account for the three entries, so
		// createBuff also stores the buff it makes.
		Assert.Equal(3, g.buffLst.Count);
	}

	[Fact]
	public void savedGiftBuffBringsGiftItemsThatFeedTheIceCream()
	{
		Archive a = Play.save(1, 1);
		a.buffLst = new List<EventBuffInfo> { buff(gameEventType.mysteriousGift, 60) };
		Play.start(a);
		Assert.True(BeltScroll.getInst().havaGiffBuff);
		// An untouched level 1 line makes no goods, so only gifts reach its ice-cream machine.
		Play.run("wait 14");
		Assert.True(Play.line(1).sellCount > 0);
	}

	[Fact]
	public void absenceDropsAllButAdsBuffsLessTheTimeAwayAndUnder120SecondsKeepsThem()
	{
		Archive a = Play.save(1, 1);
		// The save is dated 300 seconds back. The ads buff of 500 keeps 200, the ads buff of 100
		// would fall below zero and goes, and the virus buff goes because it is not an ads buff.
		a.lastOffLineTime -= 300 * TimeSpan.TicksPerSecond;
		a.buffLst = new List<EventBuffInfo> { buff(gameEventType.ads, 500), buff(gameEventType.virusAccelerate, 50), buff(gameEventType.ads, 100) };
		Play.start(a);
		EventBuffInfo left = Assert.Single(GameMgr.getInst().buffLst);
		Assert.Equal(gameEventType.ads, left.type);
		Assert.Equal(200, left.times);
		Assert.Single(buffItems());

		// An absence of 60 seconds is under the 120 second limit, so all three buffs stay, and the
		// virus buff reverses the out belt again.
		a.lastOffLineTime = DateTime.Now.Ticks - 60 * TimeSpan.TicksPerSecond;
		Play.start(a);
		Assert.Equal(3, GameMgr.getInst().buffLst.Count);
		Assert.Equal(3, buffItems().Length);
		Assert.Equal(-2f, Play.line(1).beltOut.velocity);
	}
}
