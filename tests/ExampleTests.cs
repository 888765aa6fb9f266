using System;
using System.IO;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ExampleTests
{
	/// <summary>Loads the examples scene, runs it for some seconds and returns what it logged.</summary>
	static string[] play(float seconds)
	{
		StringWriter w = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(w);
		try
		{
			Player.Reset();
			Player.LoadScene("examples");
			Player.Run(seconds);
		}
		finally { Console.SetOut(old); }
		return w.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void poolExamplesLogTheirMessagesAndGreyTheImage()
	{
		string[] log = play(10);
		Assert.Equal(new[] { "OnCreatedDelegateExample RunMe ran for pool Shapes" }, log.Where(l => l.Contains("RunMe")));
		Assert.Contains("OnSpawnedExample | OnSpawned running for 'particle(Clone)' in pool 'Particles'.", log);
		Assert.Contains("OnSpawnedExample | OnDespawned unning for 'particle(Clone)' in pool 'Particles'.", log);
		float[] pitches = log.Where(l => l.Contains("' pitch ")).Select(l => float.Parse(l.Split(' ').Last())).ToArray();
		Assert.Equal(5, pitches.Length);
		Assert.All(pitches, p => Assert.InRange(p, 0.7f, 1.4f));
		// Music: spawned (plays), despawned; spawned, stopped, so despawned by the pool; again.
		string music = string.Concat(log.Where(l => l.Contains("music(Clone)")).Select(l => l.Contains("OnSpawned ") ? "S" : l.Contains("OnDespawned") ? "D" : l.EndsWith("plays") ? "P" : "X"));
		Assert.Equal("SPDSPXDSPXD", music);
		Assert.Equal("Sprites/ImageGrey", Play.at<Image>("testGrey/Image").material.name);
	}

	[Fact]
	public void particleWaitTestWaitsForItsEmitterThenDespawnsAfterTwoSeconds()
	{
		play(0);
		int[] live = new[] { 0.5f, 4.5f, 2f, 1.4f, 0.2f }.Select(s =>
		{
			Player.Run(s);
			return Play.at<SpawnPool>("Particles").GetComponentsInChildren<ParticleSystem>().Count(p => p.name == "waitParticle(Clone)");
		}).ToArray();
		// 0.28 s: the emitter (4 s) lives, polled at 3.28 and 6.28; then one spawned and despawned 2 s later, one left to finish, and the loop again.
		Assert.Equal(new[] { 1, 0, 1, 1, 2 }, live);
	}

	[Fact]
	public void scrollViewMovesTheCameraAsDropCameraScrollComputes()
	{
		play(0.1f);
		Play.run("drag 360 300 360 800 1");
		float b = 500f / 24542;
		Assert.Equal(97 - 97 * b * b, Camera.main.transform.position.y, 3);
		ScrollRect scroll = Play.at<ScrollRect>("ScrollView");
		scroll.content.anchoredPosition = new Vector2(0, 24542 / 2f);
		scroll.onValueChanged.Invoke(scroll.content.anchoredPosition);
		Assert.Equal(72.75f, Camera.main.transform.position.y, 3);
	}
}
