using UnityEngine;

public class DeviceUtil
{
	private static DeviceUtil inst;

	public static DeviceUtil getInst()
	{
		if (inst == null)
		{
			inst = new DeviceUtil();
		}
		return inst;
	}

	/// <summary>
	/// Screen_Pad when the screen is wider than 2:3.
	/// </summary>
	public ScreenType curScreenType
	{
		get
		{
			return getAspect() > 2f / 3f ? ScreenType.Screen_Pad : ScreenType.Screen_Phone;
		}
	}

	/// <summary>
	/// The screen's aspect over the 9:16 design aspect: 1 on the 720x1280 phone, above 1 on a pad.
	/// </summary>
	public float getScreenScale()
	{
		return getAspect() / (9f / 16f);
	}

	float getAspect()
	{
		return Screen.width / (float)Screen.height;
	}
}
