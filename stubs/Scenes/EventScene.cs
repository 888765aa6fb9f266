// Stand-in for the game scene's event bar: the objects EventUI binds.
using UnityEngine;
using static Build;

public static class EventScene
{
	public static EventUI eventUI(GameObject canvas)
	{
		return add<EventUI>(child(canvas, "eventUI"));
	}
}
