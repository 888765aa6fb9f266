// Stand-in for the game scene's VIP parts and the consent panel prefab: the objects SubscriptionUI and SecretUI bind.
using UnityEngine;
using static Build;

public static class VipScene
{
	public static SubscriptionUI subscriptionUI(GameObject canvas)
	{
		return add<SubscriptionUI>(child(canvas, "subscriptionUI"));
	}
}
