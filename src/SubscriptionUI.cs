using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The VIP button and the subscription offer it opens. The button shows from the fourth line on
/// while the player is not subscribed; subscribing asks the store and changes nothing unless it
/// answers paid.
/// </summary>
public class SubscriptionUI : MonoBehaviour
{
	public Button vipBtn;
	public GameObject panel;
	public Button subscribeBtn;
	public Button closeBtn;

	void Awake()
	{
		vipBtn.onClick.AddListener(openSubscriptionUI);
		closeBtn.onClick.AddListener(() =>
		{
			panel.SetActive(false);
		});
		subscribeBtn.onClick.AddListener(() =>
		{
			PlatformHelper.getInst().subscribe(subscribeResult);
		});
	}

	void subscribeResult(bool paid)
	{
		if (!paid)
		{
			return;
		}
		GameMgr.getInst().subscriptionState = true;
		if (GameMgr.getInst().subscriptionEvent != null)
		{
			GameMgr.getInst().subscriptionEvent();
		}
		panel.SetActive(false);
		setSubscriptionBtn();
	}

	public void setSubscriptionBtn()
	{
		showHide(true);
	}

	// Hides the button while another panel is open; shows it again only where it belongs.
	public void showHide(bool b)
	{
		vipBtn.gameObject.SetActive(b && !GameMgr.getInst().subscriptionState && GameMgr.getInst().maxUnlockEngineID >= 4);
	}

	public void openSubscriptionUI()
	{
		panel.SetActive(true);
	}
}
