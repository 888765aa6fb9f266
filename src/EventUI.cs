using UnityEngine;

public class EventUI : MonoBehaviour
{
	public void startEventTime(int seconds) { }
	public void showEventBar(gameEventType type) { }
	public void removeBuffItem(BuffItem item) { }
}
