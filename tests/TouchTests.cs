/*
 * Drives touch input through console commands and checks what it does to the lines. It covers
 * items carried by a belt drag, lines hidden and shown as the camera scrolls, drag boosts for
 * subscribers, and how belt acceleration is applied and removed.
 */
using UnityEngine;
using Xunit;

public class TouchTests
{
	[Fact]
	public void dragOnLineOneCarriesItsItemToTheGrinderAndEndsTheFirstGuide()
	{
		Play.start();
		Assert.True(GameUIMgr.getInst().guide.isGuiding());
		Play.run("drag 100 384 700 384 2");
		Player.Run(1);
		Assert.Equal(3, Play.line(1).beltOut.itemMachines.Count);
		Assert.Equal(1, GameMgr.getInst().guideIndex);
		Assert.False(GameUIMgr.getInst().guide.isGuiding());
	}

	[Fact]
	public void scrollingHidesAFarLineAndShowsItAgain()
	{
		Play.start(Play.save(5, 3, 5));
		Engine line = Play.line(1);
		Animator cream = line.beltOut.iceCream.transform.Find("bottom/creamAni1(Clone)").GetComponent<Animator>();
		// Hidden while it makes a cream, once its first sale has ended its loading.
		for (int i = 0; i < 900 && (line.sellCount < 1 || cream.currentClip.name != "creamAni1"); i++) Player.Step();
		Play.run("drag 360 1200 360 100 1");
		Play.run("drag 360 1200 360 100 1");
		Assert.True(Camera.main.transform.position.y > 16);
		Assert.False(line.gameObject.activeSelf);
		Play.run("drag 360 100 360 1200 1");
		Play.run("drag 360 100 360 1200 1");
		Assert.Equal(0f, Camera.main.transform.position.y);
		Assert.True(line.gameObject.activeSelf);
		int sold = line.sellCount;
		Player.Run(12);
		Assert.NotEmpty(line.beltIn.itemMachines);
		Assert.True(line.sellCount > sold);
	}

	[Fact]
	public void subscriberDragBoostsEveryUnlockedLine()
	{
		Archive a = Play.save(3, 3);
		a.subscriptionState = true;
		Play.start(a);
		Play.run("press 100 384");
		Play.run("move 200 384");
		Play.run("move 300 384");
		// A single subscriber drag sets a negative velocity on all three unlocked lines and spawns
		// one touch effect per line.
		for (int id = 1; id <= 3; id++) Assert.True(Play.line(id).beltIn.velocity < 0);
		Assert.Equal(3, CountRoots("touchEffect(Clone)"));
		Play.run("release");
		Player.Run(0.1f);
		Assert.Equal(0, CountRoots("touchEffect(Clone)"));
	}

	static int CountRoots(string name)
	{
		// Matches are counted by index from [0] upward, stopping at the first gap.
		int n = 0;
		while (GameConsole.find(name + "[" + n + "]") != null) n++;
		return n;
	}

	[Fact]
	public void accelerationDoesNotStackAndEasesBack()
	{
		Play.start(Play.save(2, 1, 2));
		BeltEngine belt = Play.line(1).beltIn;
		float before = belt.velocity;
		belt.accelerateSpeed(true, 1);
		belt.accelerateSpeed(true, 1);
		// The second call does not add another 1, and the mechanism's speed follows the belt's.
		Assert.Equal(before - 1, belt.velocity, 4);
		Assert.Equal(before - 1, belt.mechanisms[0].getVelocity(), 4);
		belt.accelerateSpeed(false, 0);
		Assert.Equal(before, belt.velocity, 4);
		Assert.True(belt.mechanisms[0].getVelocity() < before);
		Player.Run(1.1f);
		Assert.Equal(before, belt.mechanisms[0].getVelocity(), 4);
	}
}
