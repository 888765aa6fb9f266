/*
 * Tests the start-up panels and prompts by loading saves built with Play.save and checking what is
 * active in the hierarchy. active requires activeInHierarchy, so a child under a hidden parent
 * counts as hidden. Tests that change static state, such as CurrentCulture or
 * internetReachability, restore it in finally so that later tests start unaffected.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class PanelTests
{
	static GameMgr mgr { get { return GameMgr.getInst(); } }
	static bool active(string path) { GameObject g = GameConsole.find(path); return g != null && g.activeInHierarchy; }
	/// <summary>
	/// Level 4 with the given line count and saved login count; the start adds one, so a saved
	/// 10001 is read back as 10002.
	/// </summary>
	static Archive vipSave(int lines, int loginNum) { Archive a = Play.save(4, lines); a.loginNum = loginNum; return a; }

	[Fact]
	public void euConsentShowsFirstThenAgreeRecordsAndRunsOfflineCheck()
	{
		CultureInfo was = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Archive a = Play.save(3, 2);
			// Ticks are 100 ns, so 300 × 10^7 ticks move the last offline time back 300 seconds,
			// enough to raise the offline tip that must wait behind the consent panel.
			a.lastOffLineTime -= 300L * 10000000;
			Play.start(a);
			Assert.True(active("Canvas/secretUI(Clone)"));
			Assert.False(active("Canvas/tipUI"));
			// An empty console reply means the click went through; a refused click returns text
			// such as "not interactable".
			Assert.Equal("", Play.run("click Canvas/secretUI(Clone)/agreeBtn"));
			Play.run("wait 0.2");
			Assert.Null(GameConsole.find("Canvas/secretUI(Clone)"));
			Assert.True(mgr.secretAgree);
			Assert.True(active("Canvas/tipUI"));
		}
		finally
		{
			CultureInfo.CurrentCulture = was;
		}
	}

	[Fact]
	public void settingsButtonOpensTheSettingsPanel()
	{
		Play.start();
		Assert.Equal("", Play.run("click Canvas/setBtn"));
		Assert.True(active("Canvas/setUI(Clone)"));
	}

	[Fact]
	public void offerOpensAtStartAndUnpaidSubscribeChangesNothing()
	{
		Play.start(vipSave(4, 10001));
		Assert.Equal(10002, mgr.loginNum);
		Assert.True(active("Canvas/subscriptionUI/panel"));
		Assert.Equal("", Play.run("click Canvas/subscriptionUI/panel/subscribeBtn"));
		Assert.False(mgr.subscriptionState);
		Assert.True(active("Canvas/subscriptionUI/panel"));
		Assert.True(active("Canvas/subscriptionUI/vipBtn"));
	}

	[Fact]
	public void paidAnswerTurnsVipOnAndSwapsOpenTip()
	{
		Play.start(vipSave(4, 5));
		Assert.False(active("Canvas/subscriptionUI/panel"));
		Play.run("click Canvas/subscriptionUI/vipBtn");
		GameUIMgr.getInst().openTip(TipType.lvUpTip, s => { }, 100);
		Play.run("wait 0.2");
		Assert.False(active("Canvas/subscriptionUI/vipBtn"));
		Assert.True(active("Canvas/tipUI/tip/sureButton"));
		// Play.start resets storePaid to false, which is why the subscribe click in the unpaid
		// test changes nothing.
		PlatformHelper.getInst().storePaid = true;
		Assert.Equal("", Play.run("click Canvas/subscriptionUI/panel/subscribeBtn"));
		Assert.True(mgr.subscriptionState);
		Assert.True(active("Canvas/tipUI/tip/sureButtonVIP"));
		Assert.False(active("Canvas/tipUI/tip/sureButton"));
		Play.run("click Canvas/tipUI/tip/sureButtonVIP");
		Play.run("wait 0.5");
		Assert.False(active("Canvas/tipUI"));
		Assert.False(active("Canvas/subscriptionUI/vipBtn"));
	}

	[Theory]
	[InlineData(3, 10001)]
	[InlineData(4, 9998)]
	[InlineData(4, 10002)]
	public void offerStaysShutBelowTheBar(int lines, int savedLogins)
	{
		// With four lines, only a saved 10001 opens the offer in these tests; 9998 and 10002 stay
		// shut, and with three lines even vipBtn is hidden.
		Play.start(vipSave(lines, savedLogins));
		Assert.False(active("Canvas/subscriptionUI/panel"));
		Assert.Equal(lines >= 4, active("Canvas/subscriptionUI/vipBtn"));
	}

	static bool rating() { return GameConsole.find("Canvas/EvaluatePanel(Clone)") != null; }

	[Fact]
	public void lineFiveUnlockAfterTwoMinutesOpensRatingOncePerDay()
	{
		Archive a = Play.save(5, 4);
		a.gold = "20000000";
		a.engineDic.Add(5, new EngineInfo { id = 5, lv = 1, state = 1 });
		Play.start(a);
		Play.run("wait 1");
		mgr.playTime = 120;
		Assert.Equal("", Play.run("click BeltScroll/line(Clone)[4]/EngineUI/canLock(Clone)/moneyBtn"));
		Assert.Equal(2, mgr.getEngineInfo(5).state);
		Assert.True(rating());
		// The day is recorded, so the later direct call finds today's date and opens nothing.
		Assert.Equal(GameDataUtils.getCurDayString(), mgr.preAutoOpenEvaluateTime);
		Object.Destroy(GameConsole.find("Canvas/EvaluatePanel(Clone)"));
		Play.run("wait 0.1");
		GameUIMgr.getInst().autoOpenEvaluateUI();
		Assert.False(rating());
	}

	[Theory]
	[InlineData("early")]
	[InlineData("refused")]
	[InlineData("rated")]
	[InlineData("offline")]
	public void ratingPromptRules(string c)
	{
		Play.start(Play.save(3, 2));
		mgr.playTime = c == "early" ? 100 : 200;
		mgr.rejectEvaluateNum = c == "refused" ? 6 : 5;
		mgr.isEvaluate = c == "rated";
		Application.internetReachability = c == "offline" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
		try
		{
			GameUIMgr.getInst().autoOpenEvaluateUI();
			Assert.False(rating());
			// From 118, the 2.5-second wait passes 120 play seconds; only the early case opens the
			// prompt then, while refused (6 rejections), rated and offline stay closed.
			mgr.playTime = 118;
			Play.run("wait 2.5");
			Assert.Equal(c == "early", rating());
		}
		finally
		{
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}
}
