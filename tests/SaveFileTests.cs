/*
 * Exercises BinarySaver directly on temporary files: an Archive written and read back keeps its
 * values, a file whose root is another type reads as null, and a file holding a type defined only
 * here is refused with SerializationException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

public class SaveFileTests
{
	[Serializable] class Foreign { public int x = 1; }

	static string file() { return Path.Combine(Path.GetTempPath(), "archive-" + Guid.NewGuid().ToString("N")); }

	[Fact]
	public void archiveRoundTripsThroughBinarySaver()
	{
		// The 45-digit gold is stored as a string, so it must come back unchanged.
		Archive a = new Archive { level = 7, gold = "156185611253541321161815435163541354397565960", guideIndex = 3 };
		a.engineDic = new Dictionary<int, EngineInfo> { { 2, new EngineInfo { id = 2, lv = 14, state = 2, unlockAdsNum = 1 } } };
		a.buffLst = new List<EventBuffInfo> { new EventBuffInfo { type = gameEventType.ads, times = 40, totalTime = 90 } };
		string path = file();
		new BinarySaver().SerializeObject(a, path);
		Archive b = new BinarySaver().DeserializeObject(path);
		Assert.Equal(7, b.level);
		Assert.Equal(a.gold, b.gold);
		Assert.Equal(14, b.engineDic[2].lv);
		Assert.Equal(gameEventType.ads, b.buffLst[0].type);
		Assert.Equal(40, b.buffLst[0].times);
	}

	[Fact]
	public void rootThatIsNotAnArchiveGivesNull()
	{
		string path = file();
		new BinarySaver().SerializeObject(new EngineInfo { id = 1 }, path);
		Assert.Null(new BinarySaver().DeserializeObject(path));
	}

	[Fact]
	public void foreignTypeIsRefused()
	{
		string path = file();
		// The file is written with a plain BinaryFormatter, without BinarySaver, so the refusal
		// comes from the reading side alone.
		using (FileStream s = new FileStream(path, FileMode.Create)) new BinaryFormatter().Serialize(s, new Foreign());
		Assert.Throws<SerializationException>(() => new BinarySaver().DeserializeObject(path));
	}
}
