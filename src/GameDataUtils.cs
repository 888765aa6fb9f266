using System;

public static class GameDataUtils
{
	public static long getCurTicks()
	{
		return DateTime.Now.Ticks;
	}

	/// <summary>
	/// Today as yyyyMMdd, the format GameMgr parses birthDay with.
	/// </summary>
	public static string getCurDayString()
	{
		return DateTime.Now.ToString("yyyyMMdd");
	}

	/// <summary>
	/// Seconds elapsed since midnight today.
	/// </summary>
	public static double getCurDayTotalSeconds()
	{
		return DateTime.Now.TimeOfDay.TotalSeconds;
	}

	/// <summary>
	/// A table cell as an int; an empty cell gives 0.
	/// </summary>
	public static int ReadInt(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return 0;
		}
		return int.Parse(str);
	}
}
