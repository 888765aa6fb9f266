/*
 * Exposes the scene's GameTool as a static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTool : MonoBehaviour
{
	private static GameTool inst;
	public static GameTool getInst()
	{
		return inst;
	}
	void Awake()
	{
		inst = this;
	}
}
