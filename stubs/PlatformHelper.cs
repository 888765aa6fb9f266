// Stand-in for the platform bridge (PlatformHelper): analytics and banner calls are logged, region from the current culture, the store answers unpaid.
using System;
using System.Globalization;
using UnityEngine;

public class PlatformHelper
{
	static PlatformHelper inst;

	static readonly string[] euCountries = {
		"AT", "BE", "BG", "HR", "CY", "CZ", "DK", "EE", "FI", "FR", "DE", "GR", "HU", "IE",
		"IT", "LV", "LT", "LU", "MT", "NL", "PL", "PT", "RO", "SK", "SI", "ES", "SE"
	};

	/// <summary>What the store answers to a subscription purchase; only a test sets it true.</summary>
	public bool storePaid = false;

	public static PlatformHelper getInst()
	{
		if (inst == null)
		{
			inst = new PlatformHelper();
		}
		return inst;
	}

	public void GADesignEvent(string eventName)
	{
		Debug.Log("PlatformHelper.GADesignEvent(" + eventName + ")");
	}

	public void GADesignEvent(string eventName, int value)
	{
		Debug.Log("PlatformHelper.GADesignEvent(" + eventName + ", " + value + ")");
	}

	public void umengLevel(int type, int level)
	{
		Debug.Log("PlatformHelper.umengLevel(" + type + ", " + level + ")");
	}

	public void faceBookEvent(string json)
	{
		Debug.Log("PlatformHelper.faceBookEvent(" + json + ")");
	}

	public void AGEverydayLoginEvent(int days, int level, int maxUnlockEngineID)
	{
		Debug.Log("PlatformHelper.AGEverydayLoginEvent(" + days + ", " + level + ", " + maxUnlockEngineID + ")");
	}

	public void showBanner(bool show)
	{
		Debug.Log("PlatformHelper.showBanner(" + show + ")");
	}

	public void applicationQuit()
	{
		Debug.Log("PlatformHelper.applicationQuit()");
	}

	public bool isEU()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		if (string.IsNullOrEmpty(culture.Name))
		{
			return false;
		}
		try
		{
			string region = new RegionInfo(culture.Name).TwoLetterISORegionName;
			return Array.IndexOf(euCountries, region) >= 0;
		}
		catch (ArgumentException)
		{
			return false;
		}
	}

	public void subscribe(Action<bool> onResult)
	{
		Debug.Log("PlatformHelper.subscribe() -> " + storePaid);
		if (onResult != null)
		{
			onResult(storePaid);
		}
	}
}
