// Stand-in for the ad SDK (SDKSupervisorDemo): always filled; a shown ad finishes at once and calls back.
using System;
using UnityEngine;

public class SDKSupervisorDemo
{
	public static SDKSupervisorDemo _ins = new SDKSupervisorDemo();

	public bool HasVideoADS = true;
	public bool HasScreenADS = true;

	public void ShowADS(int type, int x, Action onDone)
	{
		Debug.Log("SDKSupervisorDemo.ShowADS(" + type + ", " + x + ")");
		if (onDone != null)
		{
			onDone();
		}
	}
}
