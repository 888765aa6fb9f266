// Stand-in for the game's Unity scenes (loading, game) and prefabs, the event bar, the VIP parts, the consent panel and the settings button among them: only the objects, components and inspector fields the scripts look up or bind, with blank art.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class GameScenes
{
	[ModuleInitializer]
	internal static void register()
	{
		Player.scenes["loading"] = loading;
		Player.scenes["game"] = game;
		Dictionary<string, System.Func<GameObject>> p = Player.prefabBuilders;
		p["Prefabs/line"] = line;
		p["Prefabs/UI/lock"] = lockPanel;
		p["Prefabs/UI/canLock"] = canLockPanel;
		p["Prefabs/UI/flyGold"] = flyGold;
		p["Prefabs/UI/buffItem"] = buffItem;
		p["Prefabs/UI/secretUI"] = secretUI;
		p["Prefabs/UI/touchEffect"] = () => root("touchEffect");
		// The rating, settings and language panels' own scripts are not in the project: blank panels.
		foreach (string panel in new[] { "EvaluatePanel", "setUI", "languagePanelUI" }) p["Prefabs/UI/" + panel] = () => root("panel");
		p["Prefabs/items/*"] = lineItem;
		p["Prefabs/emoji/buff_gift"] = () => item<BeltItemGift>("buff_gift").gameObject;
		for (int i = 1; i <= 5; i++) p["Prefabs/emoji/buff" + i] = () => item<BeltItemEvent>("buff").gameObject;
		p["Prefabs/Animation/creamAni*"] = creamAni;
		p["Prefabs/Animation/makeMachine_*"] = makeMachine;
		p["Prefabs/Animation/game_04"] = () => { GameObject g = root("game_04"); animator(g, 1f, "game_04"); return g; };
	}

	static void loading()
	{
		GameObject archive = root("ArchiveMgr");
		ArchiveMgr am = add<ArchiveMgr>(archive);
		am.isTest = GameConsole.isTest;
		am.clearSave = GameConsole.clearSave;
		GameObject data = root("GameDataMgr");
		add<GameDataMgr>(data);
		activate(archive, data);
	}

	static void game()
	{
		GameObject cam = root("Main Camera");
		add<Camera>(cam);
		cam.transform.position = new Vector3(0, 0, -10);

		GameObject mgr = root("GameMgr");
		add<GameMgr>(mgr).unitLst = new List<string>();
		add<GameTool>(mgr);
		add<MyPool>(mgr);

		GameObject pools = root("PoolManager");
		add<SpawnPool>(child(pools, "beltScroll")).poolName = "beltScroll";
		add<SpawnPool>(child(pools, "UI")).poolName = "UI";

		GameObject canvas = root("Canvas");
		GameUIMgr ui = add<GameUIMgr>(canvas);
		button(canvas, "setBtn").onClick.AddListener(ui.openSetUI);
		ui.tipUI = tipUI(canvas);
		ui.eventUI = eventUI(canvas);
		ui.beltLevelUpUI = beltLevelUpUI(canvas);
		ui.subscriptionUI = subscriptionUI(canvas);
		GameObject guide = child(canvas, "guide");
		ui.guide = add<Guide>(guide);
		ui.guide.pointer = inactiveChild(guide, "pointer").transform;

		GameObject belts = root("BeltScroll");
		BeltScroll bs = add<BeltScroll>(belts);
		add<ScrollMove>(belts);
		bs.engineTr = Resources.Load<Transform>("Prefabs/line");
		bs.touchEffectTr = Resources.Load<Transform>("Prefabs/UI/touchEffect");
		bs.shadowTr = child(belts, "shadow").transform;
		bs.gapH = 4f;
		bs.startY = -2f;

		activate(cam, mgr, pools, canvas, belts);
	}

	static CommonTipUI tipUI(GameObject canvas)
	{
		GameObject g = inactiveChild(canvas, "tipUI");
		GameObject tip = child(g, "tip");
		text(tip, "titleTxt");
		text(tip, "msgTxt");
		text(tip, "earnTxt");
		image(tip, "icon");
		button(tip, "sureButton", "Text", "earnbg/earnTxt");
		button(tip, "sureButton2", "Text", "Image", "earnbg/earnTxt");
		button(tip, "sureButtonVIP", "Text", "earnbg/earnTxt");
		return add<CommonTipUI>(g);
	}

	static BeltLevelUpUI beltLevelUpUI(GameObject canvas)
	{
		GameObject g = inactiveChild(canvas, "beltLevelUpUI");
		GameObject bg = child(g, "bg");
		text(bg, "goldText");
		button(bg, "upButton", "Text");
		button(bg, "closeButton");
		image(bg, "icon");
		text(bg, "titleText");
		for (int i = 0; i < 3; i++)
		{
			GameObject row = child(bg, "item" + i);
			text(row, "fromLvText");
			text(row, "toLvText");
		}
		return add<BeltLevelUpUI>(g);
	}

	// ---- The line: Engine → beltIn (material machine, belt, gear, grinder) and beltOut (belt, ice-cream machine), and its EngineUI.
	static GameObject line()
	{
		GameObject e = root("line");
		Engine engine = add<Engine>(e);

		GameObject inGo = child(e, "beltIn");
		BeltEngine beltIn = belts(inGo);
		MaterialMachine mm = add<MaterialMachine>(child(inGo, "materialMachine", -2.2f, 0.3f));
		animator(mm.gameObject, 0.5f, "materialMachine", "materialMachine_red");
		beltIn.materialMachine = mm;
		beltIn.mechanisms.Add(belt(inGo, 5.4f));
		Gear gear = add<Gear>(child(inGo, "gear", -2.4f, -0.4f));
		child(gear.gameObject, "Gear_speed");
		beltIn.mechanisms.Add(gear);
		GameObject huosai = child(inGo, "huosai", -1.2f, 0.4f);
		animator(huosai, 1f, "huosai", "huosai_1");
		beltIn.mechanisms.Add(add<Huosai>(huosai));
		GameObject grinder = child(inGo, "gearGrinder", 2.6f, 0.1f);
		box(grinder, 0.5f, 0.6f);
		child(grinder, "GearLeft", -0.2f, 0);
		child(grinder, "GearRight", 0.2f, 0);
		beltIn.gearGrinder = add<GearGrinder>(grinder);

		GameObject outGo = child(e, "beltOut", 0, 1f);
		BeltEngine beltOut = belts(outGo);
		beltOut.mechanisms.Add(belt(outGo, 6f));
		GameObject cream = child(outGo, "iceCream", -3.2f, 0.5f);
		child(cream, "bottom");
		List<Transform> nozzles = new List<Transform>();
		for (int i = 0; i < 4; i++) nozzles.Add(child(cream, "penzui" + i, 0, 0.9f).transform);
		GameObject nozzleAni = child(cream, "penzuiAni", 0, 1.2f);
		animator(nozzleAni, 1f, "engie_01");
		IceCream ic = add<IceCream>(cream);
		ic.penzuilst = nozzles;
		ic.penzuiAni = add<ControlAnimation>(nozzleAni);
		beltOut.iceCream = ic;

		GameObject uiGo = child(e, "EngineUI");
		EngineUI ui = add<EngineUI>(uiGo);
		GameObject up = child(uiGo, "upBtnTr");
		ui.upBtnTr = up.transform;
		ui.adsUpBtn = button(up, "adsUpBtn", "Text", "icon");
		ui.beltUpBtn = button(up, "beltUpBtn", "Text");
		oneUpRow(up);
		ui.lockPre = Resources.Load<Transform>("Prefabs/UI/lock");
		ui.canLockPre = Resources.Load<Transform>("Prefabs/UI/canLock");

		engine.beltIn = beltIn;
		engine.beltOut = beltOut;
		engine.engineUI = ui;
		return e;
	}

	static BeltEngine belts(GameObject g)
	{
		BeltEngine b = add<BeltEngine>(g);
		b.mechanisms = new List<Mechanism>();
		b.itemMachines = new List<Mechanism>();
		return b;
	}

	/// <summary>A belt: layer 8 with a Belt, its renderer and a box the items lie on.</summary>
	static Belt belt(GameObject parent, float width)
	{
		GameObject g = child(parent, "belt");
		g.layer = 8;
		add<SpriteRenderer>(g);
		box(g, width, 0.4f);
		Belt b = add<Belt>(g);
		b.nomalMaterial = new Material { name = "belt" };
		b.accelerateMaterial = new Material { name = "belt_accelerate" };
		return b;
	}

	static void oneUpRow(GameObject parent)
	{
		GameObject g = child(parent, "oneUpUI");
		OneUpUI row = add<OneUpUI>(g);
		row.upBtn = button(g, "upBtn", "Text");
		row.upIconImg = image(row.upBtn.gameObject, "icon");
		row.upBtnMore = button(g, "upBtnMore", "Text");
		row.outTxt = text(g, "outTxt");
		row.outIcon = child(g, "outIcon").transform;
		row.priceTxt = text(row.upBtn.gameObject, "priceTxt");
		row.priceMoreTxt = text(row.upBtnMore.gameObject, "priceMoreTxt");
		row.priceMoreNumTxt = text(row.upBtnMore.gameObject, "priceMoreNumTxt");
	}

	static GameObject lockPanel()
	{
		GameObject g = root("lock");
		text(g, "Text");
		return g;
	}

	static GameObject canLockPanel()
	{
		GameObject g = root("canLock");
		button(g, "adsBtn", "Text", "icon", "adsIcon");
		button(g, "moneyBtn", "Text", "icon");
		add<BeltUnLockUI>(g);
		return g;
	}

	static GameObject flyGold()
	{
		GameObject g = root("flyGold");
		add<FlyGold>(g).goldTxt = text(g, "Text");
		return g;
	}

	/// <summary>line{id} and cream are raw items; line{id}_0 and cream_0…2 are the goods of the out belt.</summary>
	static GameObject lineItem()
	{
		string name = Player.pendingPath.Substring("Prefabs/items/".Length);
		return name.Contains("_") ? item<BeltItemOut>(name).gameObject : item<BeltItem>(name).gameObject;
	}

	/// <summary>A line's cream animation: the idle clip (the default state), then the making clip, which ends with anifinishEvent.</summary>
	static GameObject creamAni()
	{
		string name = Player.pendingPath.Substring("Prefabs/Animation/".Length);
		GameObject g = root(name);
		Animator a = animator(g, 1f, name + "_daiji", name);
		a.runtimeAnimatorController.animationClips[1].AddEvent(new AnimationEvent { functionName = "anifinishEvent", time = 1f });
		add<ControlAnimation>(g);
		return g;
	}

	static GameObject makeMachine()
	{
		GameObject g = root("makeMachine");
		Animator a = animator(g, 0.5f, "makeMachine_1", "makeMachine_1daiji");
		a.runtimeAnimatorController.animationClips[0].AddEvent(new AnimationEvent { functionName = "anifinishEvent", time = 0.5f });
		add<MyAnimationEvent>(g);
		return g;
	}

	static EventUI eventUI(GameObject canvas)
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

	static SubscriptionUI subscriptionUI(GameObject canvas)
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
