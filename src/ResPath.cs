/*
 * Gives the streaming assets folder as a file URL, and a fixed platform folder name.
 */
using UnityEngine;

public static class ResPath
{
	public static string ResBaseUrl
	{
		get{return "file://" + Application.streamingAssetsPath + "/";}
	}

	public const string PlatformUrl = "Android/";
}
