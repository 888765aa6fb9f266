// Stand-in for the game scene's VIP parts and the consent panel prefab: the objects SubscriptionUI and SecretUI bind.
using System.Runtime.CompilerServices;
using UnityEngine;
using static Build;

public static class VipScene
{
	[ModuleInitializer]
	internal static void register()
	{
		Player.prefabBuilders["Prefabs/UI/secretUI"] = secretUI;
	}

	public static SubscriptionUI subscriptionUI(GameObject canvas)
	{
		GameObject g = child(canvas, "subscriptionUI");
		SubscriptionUI ui = add<SubscriptionUI>(g);
		ui.vipBtn = button(g, "vipBtn", "Text");
		ui.panel = inactiveChild(g, "panel");
		ui.subscribeBtn = button(ui.panel, "subscribeBtn", "Text");
		ui.closeBtn = button(ui.panel, "closeBtn");
		return ui;
	}

	static GameObject secretUI()
	{
		GameObject g = root("secretUI");
		add<SecretUI>(g).agreeBtn = button(g, "agreeBtn", "Text");
		return g;
	}
}
