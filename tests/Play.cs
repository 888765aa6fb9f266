using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the engine stand-in, as the console does, on a fresh save folder.</summary>
public static class Play
{
	public static void start(Archive saved = null, float seconds = 0.5f)
	{
		Player.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		SDKSupervisorDemo._ins.HasVideoADS = SDKSupervisorDemo._ins.HasScreenADS = true;
		PlatformHelper.getInst().storePaid = false;
		GameConsole.isTest = GameConsole.clearSave = false;
		if (saved != null)
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			new BinarySaver().SerializeObject(saved, Path.Combine(Application.persistentDataPath, "AAAA"));
		}
		restart(seconds);
	}

	/// <summary>Starts again on the same save folder.</summary>
	public static void restart(float seconds = 0.5f)
	{
		Player.Reset();
		Player.LoadScene("loading");
		Player.Run(seconds);
	}

	/// <summary>A save with lines 1..unlocked unlocked at the given level, past the tutorial.</summary>
	public static Archive save(int level, int unlocked, int lineLv = 1)
	{
		Archive a = new Archive { level = level, gold = "0", needExp = "1000000", birthDay = GameDataUtils.getCurDayString(), loginNum = 5, guideIndex = 10 };
		a.lastOffLineTime = GameDataUtils.getCurTicks();
		a.preLoginDay = GameDataUtils.getCurDayString();
		a.engineDic = new System.Collections.Generic.Dictionary<int, EngineInfo>();
		for (int i = 1; i <= unlocked; i++) a.engineDic.Add(i, new EngineInfo { id = i, lv = lineLv, state = 2 });
		return a;
	}

	public static string run(string command) { return GameConsole.execute(command); }
	public static T at<T>(string path) { return GameConsole.find(path).GetComponent<T>(); }
	public static Engine line(int id) { return BeltScroll.getInst().GetEngine(id); }
}
