using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Schedules the events, puts event and gift items on the top unlocked line, shows the event bar
/// and its tip, and keeps the timed buffs (BuffItem) with their effects on the lines.
/// </summary>
public class EventUI : MonoBehaviour
{
	public Button eventBar;
	private gameEventType barType;

	IEnumerator Start()
	{
		eventBar.onClick.AddListener(openEventTip);
		// EngineUI schedules the first event only during the tutorial.
		if (GameMgr.getInst().guideIndex > GuideType.Third)
		{
			startEventTime(15);
		}
		// BeltScroll builds its lines in its own Start, so the saved buffs wait a frame for them.
		yield return null;
		foreach (EventBuffInfo info in GameMgr.getInst().buffLst)
		{
			addBuffItem(info);
		}
		StartCoroutine(createSpecialItem());
	}

	public void startEventTime(int seconds)
	{
		StartCoroutine(waitEvent(seconds));
	}

	private IEnumerator waitEvent(int seconds)
	{
		yield return new WaitForSeconds(seconds);
		BeltScroll.getInst().curWaitEventType = (gameEventType)Random.Range(1, 6);
	}

	/// <summary>
	/// Every few seconds a waiting event, or a gift while the gift buff is on, goes on at the
	/// grinder's outlet of the top unlocked line, where its goods come out.
	/// </summary>
	private IEnumerator createSpecialItem()
	{
		while (true)
		{
			yield return new WaitForSeconds(3);
			if (BeltScroll.getInst().curWaitEventType != gameEventType.none || BeltScroll.getInst().havaGiffBuff)
			{
				Engine engine = BeltScroll.getInst().GetEngine(GameMgr.getInst().maxUnlockEngineID);
				Vector3 pos = engine.beltIn.gearGrinder.transform.position;
				engine.createSpecialItemBeltIn(new Vector2(pos.x, pos.y + 1.1f));
			}
		}
	}

	public void showEventBar(gameEventType type)
	{
		barType = type;
		eventBar.gameObject.SetActive(true);
	}

	private void openEventTip()
	{
		eventBar.gameObject.SetActive(false);
		gameEventType type = barType;
		// Event types 1 to 5 are in the order of their tips; the statue pays 600 seconds of output.
		GameUIMgr.getInst().openTip((TipType)((int)type - 1), (state) =>
		{
			if (state < 10)
			{
				GameMgr.getInst().addBuffNum(type);
				EventBuffInfo info = GameMgr.getInst().createBuff(type);
				if (info != null)
				{
					addBuffItem(info);
				}
				startEventTime(60);
			}
		}, type == gameEventType.mysteriousStatue ? 600 : 0);
	}

	private void addBuffItem(EventBuffInfo info)
	{
		Transform tf = Instantiate(Resources.Load<Transform>("Prefabs/UI/buffItem"));
		tf.SetParent(transform, false);
		tf.GetComponent<BuffItem>().init(info);
		setBuffEffect(info.type, true);
	}

	public void removeBuffItem(BuffItem item)
	{
		Destroy(item.gameObject);
		GameMgr.getInst().removeBuff(item.info);
		// Another buff of the same type keeps the effect on.
		if (!GameMgr.getInst().buffLst.Exists(b => b.type == item.info.type))
		{
			setBuffEffect(item.info.type, false);
		}
	}

	private void setBuffEffect(gameEventType type, bool on)
	{
		switch (type)
		{
		case gameEventType.virusAccelerate:
			BeltScroll.getInst().setSpeedScale(on ? 2 : 0, 0, true);
			break;
		case gameEventType.productivityAccelerate:
			BeltScroll.getInst().setProductivityScale(on ? 120 : 0);
			break;
		case gameEventType.mysteriousGift:
			BeltScroll.getInst().havaGiffBuff = on;
			break;
		}
	}
}
