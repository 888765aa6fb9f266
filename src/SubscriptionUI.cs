using UnityEngine;

public class SubscriptionUI : MonoBehaviour
{
	public void setSubscriptionBtn() { }
	public void showHide(bool b) { }
	public void openSubscriptionUI() { }
}
