// Stand-in for the game scene's event bar and the buffItem prefab: the objects EventUI and BuffItem bind.
using System.Runtime.CompilerServices;
using UnityEngine;
using static Build;

public static class EventScene
{
	[ModuleInitializer]
	internal static void register()
	{
		Player.prefabBuilders["Prefabs/UI/buffItem"] = buffItem;
	}

	public static EventUI eventUI(GameObject canvas)
	{
		GameObject g = child(canvas, "eventUI");
		EventUI ui = add<EventUI>(g);
		ui.eventBar = button(g, "eventBar");
		text(ui.eventBar.gameObject, "Text", "event");
		ui.eventBar.gameObject.SetActive(false);
		return ui;
	}

	static GameObject buffItem()
	{
		GameObject g = root("buffItem");
		text(g, "timeTxt");
		image(g, "bar");
		image(g, "timeIcon");
		add<BuffItem>(g);
		return g;
	}
}
