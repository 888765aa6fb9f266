/*
 * Runs one production line made of an input belt and an output belt. init loads the EngineInfo for
 * its id, and only a fully unlocked engine (state 2) builds its pools and animation and starts its
 * belts. Items alternate between line products and cream products and are sold through sellItem,
 * which adds gold and counts the sale. The first sale tells BeltScroll that loading is done.
 * Speed, productivity and price scales from BeltScroll override the level values while they are
 * above 1.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;


// 一条流水线
public class Engine: MonoBehaviour{
	[HideInInspector]
	public int id;
	public BeltEngine beltOut;
	public BeltEngine beltIn;
	public EngineUI engineUI;
	private EngineInfo info;
	private float productivityScale = 0; // 产量倍率
	[HideInInspector]
	public float speed;
    private float speedScale = 0;
	private string itemInName;
	private string itemOutName;
	private string itemInCreamName;
	private string itemOutCreamName;
	[HideInInspector]
	public string creamAniName;

	private int _sellCount = 0;
	/// <summary>
	/// A count of 1 reports the first sale to BeltScroll, which may then hide this engine and
	/// activate the next one.
	/// </summary>
	public int sellCount {
		get {
			return _sellCount;
		}
		set {
			_sellCount = value;
			if (_sellCount == 1) {
				BeltScroll.getInst ().hideByLoaded (this);
			}
		}
	}
	// 生产产品
	private int alreadyCreateNum = 0; // 每次创建生产原料流水线上的原材料数量
	private Animator ani;
	private string aniName;
	private Transform engineTR;
	private int openLv = 1;
	[HideInInspector]
	public BigInteger sellPrice = 10;
	private BigInteger sellgold;
	public int sellScale = 1;
	[HideInInspector]
	public int productivity = 1;
	[HideInInspector]
	public int maxNumItem = 22;
	private List<FlyGold> poolFlyGold = new List<FlyGold>();
	void Start(){
	}

	/// <summary>
	/// info is still null when the engine is first instantiated, so the first start comes from
	/// init; later enables restart the belts.
	/// </summary>
	void OnEnable(){
		if (info != null) {
			runStart ();
		}
	}

	/// <summary>
	/// An engine with info counts as loading until its first sale.
	/// </summary>
	public bool isLoading() {
		if (info != null) {
			if (sellCount == 0) {
				return true;
			}
			return false;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Every engine is initialized, but only state 2 builds pools and starts running, and each such
	/// init sets GameMgr.maxUnlockEngineID to this id.
	/// </summary>
	public void init(int id, int openLv) {
		this.id = id;
		this.openLv = openLv;
		info = GameMgr.getInst().getEngineInfo(id);
		engineUI.initUI (info, openLv, this);
		if (info != null && info.state == 2) {
			GameUIMgr.getInst ().subscriptionUI.setSubscriptionBtn ();
			GameMgr.getInst ().maxUnlockEngineID = info.id;
			// Pool names follow the id: belt 3 uses line3, line3_0, cream3 and cream3_0 to
			// cream3_2.
			itemInName = "line" + id;
			itemOutName = "line" + id + "_";
			MyPool.getInst().createPoolPrefab(itemInName, id, false);
			MyPool.getInst().createPoolPrefab(itemOutName + 0, id, true);

			itemInCreamName = "cream" + id;
			itemOutCreamName = "cream" + id + "_";
			MyPool.getInst().createCreamPoolPrefab("cream", itemInCreamName);
			MyPool.getInst().createCreamPoolPrefab("cream_0", itemOutCreamName + 0);
			MyPool.getInst().createCreamPoolPrefab("cream_1", itemOutCreamName + 1);
			MyPool.getInst().createCreamPoolPrefab("cream_2", itemOutCreamName + 2);

			creamAniName = "creamAni" + id;
			MyPool.getInst ().createCreamAniPoolPrefab (creamAniName);
			beltOut.iceCream.init (creamAniName);
			createMakeAni ();
			runStart ();
		}
	}

	/// <summary>
	/// Applies the level values first and the stored scales after them, so a reactivated engine
	/// keeps an active boost.
	/// </summary>
	public void runStart(){
		beltIn.play ();
		beltOut.play ();
		updateMechanism (BeltUpType.earn);
		updateMechanism (BeltUpType.beltSpeed);
		updateMechanism (BeltUpType.productivity);
		setSpeedScale (speedScale, false);
		setProductivityScale (productivityScale);
		StartCoroutine (engineUI.autoUpdate ());
	}

	public int getTotalItemNum() {
		return beltIn.itemMachines.Count + beltOut.itemMachines.Count;
	}

	/// <summary>
	/// Level 1 makes an item only when the input belt is empty. Higher levels keep producing while
	/// both belts together hold 22 items or fewer, because the limit trips only above maxNumItem.
	/// </summary>
	public bool canCreateItem() {
		if (info == null) {
			return false;
		}
		if (info.state == 2) { // 完全解锁
			if (!reachedMaxCount ()) { // 数量没有达到最大值
				if (info.lv == 1) {
					if (beltIn.itemMachines.Count > 0) { // 数量没有达到最大值 并且有产品值
						return false; // 不生产
					} else {
						return true; // 生产
					}
				} else {
					return true;
				}
			}
		}
		return false;
	}

	public bool reachedMaxCount() {
		if (getTotalItemNum () > maxNumItem) {
			return true;
		} else {
			return false;
		}
	}

	// 更新流水线的传递速度和生产物品的数量 因为生产物品的数量是根据传输带的速度计算的
	public void updateMechanism(BeltUpType type) {
		// While no speed boost is set, the belts follow the level speed, and the input belt stays
		// stopped at level 1; the base velocity is stored in every case.
		if (type == BeltUpType.beltSpeed) {
			speed = GameMgr.getInst().getBeltSpeed(info.lv);
			if (speedScale == 0) {
				if (info.lv == 1) {
					beltIn.updateVelocity (0); // 停止传送物品
				} else {
					beltIn.updateVelocity (speed);
				}
				beltOut.updateVelocity (speed);
			}
			beltIn.setOriVelocity (speed);
		} else if (type == BeltUpType.productivity) {
			productivity = GameMgr.getInst().getProductivity(info.lv);
			if (productivityScale == 0) {
				beltIn.updateMaterialSpeed (productivity);
			}
		} else { // 钱袋子变化
			sellPrice = GameMgr.getInst().getSellPrice (id, info.lv);
		}
	}

	// ui 切换
	public void updateUI() { 
		engineUI.updateUI ();
	}

	/// <summary>
	/// Gold is price times scale times sellScale: price 10, scale 2 and sellScale 3 pay 60. The
	/// flying label is flagged because the combined multiplier exceeds 1.
	/// </summary>
	public void sellItem(int scale = 1) {
		sellgold = sellPrice * scale * sellScale;
		GameMgr.getInst ().addGold (sellgold, true);
		sellCount++;

		FlyGold gd = getPoolFlyGold();
		gd.fly (GameMgr.getInst ().getUnitOnePointString (sellgold), 
			()=>{addPoolFlyGold(gd);}, sellCount, scale * sellScale > 1 ? 1 : 0);
	}

	/// <summary>
	/// A scale above 1 becomes the creation count and switches the machine animation; otherwise the
	/// level productivity applies again.
	/// </summary>
	public void setProductivityScale(float scale) {
		productivityScale = scale;
		if (productivityScale > 1) {
			beltIn.materialMachine.createCountMinute = (int)productivityScale;
			beltIn.materialMachine.setAnimationIndex (1);
		} else {
			beltIn.materialMachine.createCountMinute = productivity;
			beltIn.materialMachine.setAnimationIndex (0);
		}
	}

    /// <summary>
    /// 设置速度加速
    /// </summary>
    /// <param name="scale">倍率</param>
    /// <param name="twoBelt">是否加速第二条传送带</param>
	public void setSpeedScale(float scale, bool twoBelt = false) {
        // Above 1, the input belt (and the output belt when twoBelt is set) gets the negated
        // scale, -3 for scale 3, and both belts enter state 1. Otherwise the level speed returns
        // as in updateMechanism.
        speedScale = scale;
        if (speedScale > 1) {
			beltIn.updateVelocity (-speedScale);
            if (twoBelt)
            {
                beltOut.updateVelocity(-speedScale);
            }
            beltIn.setOriVelocity (-speedScale);
			beltIn.changeState (1);
			beltOut.changeState (1);
		} else {
			if (info.lv == 1) {
				beltIn.updateVelocity (0); // 停止传送物品
                if (twoBelt)
                {
                    beltOut.updateVelocity(speed);
                }
                beltIn.setOriVelocity (0);
			} else {
				beltIn.updateVelocity (speed);
                if (twoBelt)
                {
                    beltOut.updateVelocity(speed);
                }
                beltIn.setOriVelocity (speed);
			}
			beltIn.changeState (0);
			beltOut.changeState (0);
		}
	}

	public void setSellScale(float scale) {
		// The float is truncated, so 2.9 becomes 2.
		sellScale = (int)(scale);
	}

	/// <summary>
	/// Shows a price label without paying gold, but the call still counts as a sale for loading.
	/// </summary>
	public void createFlyGold(string priceStr) {
		sellCount++;
		FlyGold gd = getPoolFlyGold();
		gd.fly (priceStr, 
			()=>{addPoolFlyGold(gd);}, sellCount, 0);
	}

	public bool isUnlock() {
		if (info != null && info.state == 2) {
			return true;
		} else {
			return false;
		}
	}

	public EngineInfo getInfo() {
		return info;
	}

	private void createMakeAni() {
		// Four machine animations cycle by id: id 5 gives (4 % 4) + 1 = 1, and id 6 gives 2.
		int actionIndex = (id - 1) % 4 + 1;
		aniName = "makeMachine_" + actionIndex;
		Transform tf = Instantiate (Resources.Load<Transform>("Prefabs/Animation/" + aniName));
		tf.SetParent (beltIn.transform, false);
		ani = tf.GetComponent<Animator> ();
	}

	public void playMakeAni() {
		ani.Play (0, 0, 0);
	}

	/// <summary>
	/// Reuses a parked FlyGold first; new ones are created under the engine UI and return to the
	/// list when their flight ends.
	/// </summary>
	public FlyGold getPoolFlyGold() {
		if (poolFlyGold.Count > 0) {
			FlyGold fg = poolFlyGold[0];
			poolFlyGold.RemoveAt (0);
			return fg;
		} else {
			Transform tf = Instantiate (BeltScroll.getInst().flyGoldTr);
			tf.SetParent (engineUI.transform, false);
			return tf.GetComponent<FlyGold> ();
		}
	}

	public void addPoolFlyGold(FlyGold gd) {
		// Parks the object far to the side instead of disabling it.
		gd.transform.position = new Vector3 (10000,0,0);
		poolFlyGold.Add (gd);
	}

	/// <summary>
	/// Even counts make a line item (itemType 0) and odd counts a cream item (itemType 1); the
	/// counter advances on each call, so inputs alternate.
	/// </summary>
	public  Mechanism createInItemToBeltIn(Vector2 pos) {
		Mechanism me = null;
		if ((alreadyCreateNum %2) == 0) {
			me = MyPool.getInst().getPoolItem(itemInName, transform);
			me.itemType = 0;
		} else {
			me = MyPool.getInst().getPoolItem(itemInCreamName, transform);
			me.itemType = 1;
		}
		me.transform.position = pos;
		me.transform.eulerAngles = new Vector3(0, 0, 0);
		me.setEngine(this);
		beltIn.addItemMechanism(me);
		alreadyCreateNum++;
		return me;
	}

	public Mechanism createOutItemToBeltIn(Vector2 pos) {
		Mechanism me = MyPool.getInst().getPoolItem(itemOutName, transform);
		me.transform.position = pos;
		me.transform.eulerAngles = new Vector3(0, 0, 0);
		me.setEngine(this);
		beltIn.addItemMechanism(me);
		return me;
	}


	/// <summary>
	/// A call with only a position and a count binds to the two-parameter overload below, since C#
	/// prefers the candidate that needs no default argument. This overload runs only when type is
	/// passed, and it marks its items beltTwo.
	/// </summary>
	public void createOutItemToBeltOut(Vector2 pos, int num, int type = 0) {
		Mechanism me = null;
		for (int i = 0; i < num; i++) {
			string prefabName = string.Empty;
			int index = 0;
			if (type == 0) { // 书本
				prefabName = itemOutName;
				index = 0;
			} else { // 冰淇淋
				prefabName = itemOutCreamName;
				index = i;
			}
			me = MyPool.getInst().getPoolItem(prefabName + index, transform);
			me.transform.position = pos + new Vector2(Random.Range(-0.22f, 0.22f), Random.Range(0, -0.3f));
			me.transform.eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
			me.setEngine(this);
			me.postype = beltPosType.beltTwo;
			beltOut.addItemMechanism(me);
		}
	}

	/// <summary>
	/// Reads alreadyCreateNum without changing it, so every item in one call is the same kind.
	/// </summary>
	public void createOutItemToBeltOut(Vector2 pos, int num) {
		Mechanism me = null;
		string prefabName = string.Empty;
		for (int i = 0; i < num; i++) {
			if (alreadyCreateNum %2 == 0) { // 书本
				prefabName = itemOutName;
			} else { // 冰淇淋
				prefabName = itemOutCreamName;
			}
			// Books have only the _0 pool; cream goods use one variant per index.
			me = MyPool.getInst().getPoolItem(prefabName + (prefabName == itemOutName ? 0 : i), transform);
			me.transform.position = pos + new Vector2(Random.Range(-0.22f, 0.22f), Random.Range(0, -0.3f));
			me.transform.eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
			me.setEngine(this);
			beltOut.addItemMechanism(me);
		}
	}

	/// <summary>
	/// Returns null when BeltScroll has nothing special to spawn; otherwise the spawned item is
	/// moved under this engine and added to the output belt.
	/// </summary>
	public Mechanism createSpecialItemBeltIn(Vector2 pos) {
		Transform tf = BeltScroll.getInst().getSpecialItem ();
		if (tf != null) {
			Mechanism me = tf.GetComponent<Mechanism> ();
			if (me.transform.parent.name != transform.name) {
				me.transform.SetParent (transform);
			}
			me.transform.position = pos;
			me.transform.eulerAngles = new Vector3(0, 0, 0);
			me.setEngine(this);
			me.postype = beltPosType.beltTwo; // sold past x < 0, like the goods of beltOut
			beltOut.addItemMechanism(me);
			return me;
		} else {
			return null;
		}

	}

}
