/*
 * Builds and scrolls the vertical stack of production lines. Start creates one Engine for each
 * level entry that has a belt id, places them gapH apart, and passes the drag limits to
 * ScrollMove. Engines far from the camera are deactivated. A lazy loader keeps up to
 * maxLoadingCount not-yet-selling engines active, and loadNext walks outward from the camera range
 * whenever one reports its first sale through hideByLoaded. Scales for productivity, speed and
 * price are stored here so unlockEngine can hand them to lines unlocked later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class BeltScroll : MonoBehaviour
{
	[HideInInspector]
	public Transform flyGoldTr;
	public Transform touchEffectTr;
	public Transform engineTr;
	public Transform triangleInTr;
	public Transform triangleOutTr;
	public Transform shadowTr;
	private float dragMinY;
	private float dragMaxY;
	[HideInInspector]
	public int openEngineNum = 0;
	public float gapH;
	public float startY = -2f;
	public float startShadowY = 53.33f;
	private float screenScale = 1;

	[HideInInspector]
	public SpawnPool beltPool;
	[HideInInspector]
	public SpawnPool uiPool;
	[HideInInspector]
	public bool havaGiffBuff = false;
	/// <summary>
	/// Keyed by the level's unlockBeltID, which is also the Engine id and fixes the engine's height
	/// in the stack.
	/// </summary>
	private Dictionary<int, Engine> allEngines = new Dictionary<int, Engine>();
	private BigInteger hideEarnGold = 0;
	private int engineCount = 0;
	private static BeltScroll inst;
	private ScrollMove scrollMove;
	[HideInInspector]
	public gameEventType curWaitEventType = gameEventType.none;

	private bool loadFinish = false;
	/// <summary>
	/// At most this many engines that have not sold yet stay active at once; curLoadingCount tracks
	/// how many are.
	/// </summary>
	private int maxLoadingCount = 8;
	private int curLoadingCount = 0;
	/// <summary>
	/// Highest and lowest engine ids seen near the camera edges; loadNext searches outward from
	/// them, and both start at maxUnlockEngineID after Start.
	/// </summary>
	private int cameraViewMaxEngineID = 0;
	private int cameraViewMinEngineID = 999;
	/// <summary>
	/// Last scales sent to all engines; unlockEngine copies them to a newly unlocked engine only
	/// while they exceed 1.
	/// </summary>
	private float productivityScale = 0f;
	private float speedScale = 0f;
	private int sellScale = 1;
	private bool allAccelerate = false;

	public static BeltScroll getInst() {
		return inst;
	}

	void Awake(){
		inst = this;
	}

	// Use this for initialization
	void Start (){
		// A scale above 1 is kept only on pad screens and is clamped to 1 elsewhere; the same
		// value later scales the whole stack and the upper drag limit.
		screenScale = DeviceUtil.getInst ().getScreenScale ();
		if (screenScale > 1 && DeviceUtil.getInst ().curScreenType != ScreenType.Screen_Pad) {
			screenScale = 1f;
		}
		beltPool = PoolManager.Pools ["beltScroll"];
		uiPool = PoolManager.Pools ["UI"];
		flyGoldTr = Resources.Load<Transform> ("Prefabs/UI/flyGold");

		// Registers buff1 to buff5 and buff_gift in beltPool so getSpecialItem can spawn them by
		// name.
		for (int i = 1; i <= 5; i++) {
			createPoolPrefab ("buff" + i);
		}
		createPoolPrefab ("buff_gift");

		dragMinY = startY;
		List<LevelInfo> dataArr = GameDataMgr.getInst ().levelData.allData;
		foreach (LevelInfo info in dataArr) {
			if (info.unlockBeltID > 0) {
				Transform item = Instantiate (engineTr);
				item.SetParent (transform);
				// With startY -2 and gapH 3, belt 3 sits at -2 + 3 * 2 = 4.
				item.position = new Vector2 (item.position.x, startY + gapH * (info.unlockBeltID - 1));
				// dragMaxY grows one gap per engine here and loses two gaps after the loop; ten
				// engines with gapH 3 give 30 - 6 = 24 before screen scaling.
				dragMaxY += gapH;
				Engine engine = item.GetComponent<Engine> ();
				engine.init (info.unlockBeltID, info.level);

				if (GameMgr.getInst ().guideIndex < 1 //初次进游戏 
					&& info.unlockBeltID == 1) { 
					GameUIMgr.getInst ().guide.createGuide (GuideType.First, item);
				}

				// Engines that start active and have not sold yet count toward the loading limit.
				if (engine.isLoading()) {
					curLoadingCount++;
				}
				allEngines.Add (info.unlockBeltID, engine);
			}
		}

		cameraViewMaxEngineID = cameraViewMinEngineID = GameMgr.getInst ().maxUnlockEngineID;

		updateShadowPos ();

		engineCount = allEngines.Count;

		GameUIMgr.getInst().subscriptionUI.setSubscriptionBtn ();

		transform.localScale = new Vector3 (screenScale, screenScale, 1.0f);

		dragMaxY -= gapH * 2f;

		// startY defaults to -2, so the lower drag limit clamps to 0.
		dragMinY = dragMinY < 0 ? 0 : dragMinY;
		dragMaxY *= screenScale;
		scrollMove = GetComponent<ScrollMove>();
		int num = GameMgr.getInst ().getCanUnlockEngineNum();
		// With four or more unlockable lines the view starts scrolled up; num 6 and gapH 3 at
		// scale 1 give 3 * 3.5 = 10.5.
		if(num >= 4){
			float sY = gapH * (num - 2.5f) * screenScale;
			scrollMove.init (dragMinY, dragMaxY, sY);
		}else{
			scrollMove.init (dragMinY, dragMaxY, 0f);
		}

		StartCoroutine (hideEngineEarnGold ());
	}

	/// <summary>
	/// Re-initializes engine id only when the engine below it is unlocked. Once the engine becomes
	/// fully unlocked it gets the active scales, and GameMgr checks the following engine.
	/// </summary>
	public void unlockEngine(int id, int lv) {
		if (allEngines [id - 1].isUnlock ()) {
			allEngines [id].init (id, lv);

			if (allEngines [id].isUnlock ()) {
				if (productivityScale > 1f) {
					allEngines [id].setProductivityScale (productivityScale);
				}
				if (speedScale > 1f) {
					allEngines [id].setSpeedScale (speedScale, true);
				}
				if (sellScale > 1) {
					allEngines [id].setSellScale (sellScale);
				}
				GameMgr.getInst().checkNextEngineCanUnlock (id);
			}
			updateShadowPos ();
		}
	}

	public void updateEngine(int id) {
		allEngines [id].updateUI ();
	}

	public void updateEngine(int id, BeltUpType type) {
		allEngines [id].updateUI ();
		// The one level drives speed, productivity and sale price together, as in runStart.
		allEngines [id].updateMechanism (BeltUpType.earn);
		allEngines [id].updateMechanism (BeltUpType.beltSpeed);
		allEngines [id].updateMechanism (BeltUpType.productivity);
	}

	/// <summary>
	/// Returns null for an unknown id instead of throwing.
	/// </summary>
	public Engine GetEngine(int id) {
		if (allEngines.ContainsKey (id)) {
			return allEngines[id];
		} else {
			return null;
		}
	}

	/// <summary>
	/// Moves the shadow to the top unlocked line; startShadowY 53.33, gapH 3 and four unlocked
	/// engines give 53.33 + 9 = 62.33.
	/// </summary>
	public void updateShadowPos() {
		int num = GameMgr.getInst ().getUnlockEngineNum();
		shadowTr.localPosition = new Vector3 (shadowTr.localPosition.x, startShadowY + gapH * (num - 1), shadowTr.localPosition.z);
	}

	/// <summary>
	/// A queued event item wins and is used once. Otherwise, while the gift buff is on, a gift
	/// appears about half the time because an int from 0 to 99 must fall below 50; null means no
	/// special item.
	/// </summary>
	public  Transform getSpecialItem() {
		if (curWaitEventType != gameEventType.none) {
			Transform tf = beltPool.Spawn ("buff" + (int)curWaitEventType);
			tf.GetComponent<BeltItemEvent> ().eventType = curWaitEventType;
			curWaitEventType = gameEventType.none;
			return tf;
		} else if (havaGiffBuff && Random.Range (0, 100) < 50) {
			return beltPool.Spawn ("buff_gift");
		} else {
			return null;
		}
	}

	private bool accelerating = false;
	private Engine curAccelerEngine  = null;
	private float touchPosY = 0;

	/// <summary>
	/// Touch effects keyed by engine id; they are created while a subscription accelerates all
	/// lines and destroyed on release.
	/// </summary>
	private Dictionary<int, Transform> touchEffectDic = new Dictionary<int, Transform>();
	/// <summary>
	/// A deltaX of zero or less ends acceleration: it slows the accelerated lines, clears the state
	/// and destroys the effects. A positive deltaX while idle grabs the first unlocked engine whose
	/// y lies between 1.5 below and 1 above the touch.
	/// </summary>
	public void touchAccelerate(float deltaX, Vector2 touchPos) {
		if (deltaX <= 0) {
			if (allAccelerate) {
				allAccelerate = false;
				foreach (Engine engine in allEngines.Values) {
					if (!engine.isUnlock () || !engine.gameObject.activeSelf) {
						continue;
					}
					engine.beltIn.accelerateSpeed (false, deltaX);
				}
			} else if (curAccelerEngine) {
				curAccelerEngine.beltIn.accelerateSpeed (false, deltaX);
			}

			accelerating = false;
			curAccelerEngine = null;

			foreach (Transform part in touchEffectDic.Values)
			{
				Destroy(part.gameObject);
			}
			touchEffectDic.Clear();
		} else if (deltaX > 0 && !accelerating) {
			touchPosY = touchPos.y;
			foreach (Engine engine in allEngines.Values) {
				if (touchPosY > (engine.transform.position.y - 1.5f)) {
					if ((touchPosY < (engine.transform.position.y + 1f)) && engine.isUnlock()) {
						accelerating = true;
						// During the first-run guide, dragging belt 1 completes that step and
						// reports the event.
						if (GameUIMgr.getInst().guide.isGuiding() && GameMgr.getInst ().guideIndex < 1 && engine.id == 1) {
							PlatformHelper.getInst ().GADesignEvent ("Guide_Drag");
							GameUIMgr.getInst().guide.removeGuide ();
						}
						curAccelerEngine = engine;
						break;
					}
				}
			}
		}
		// With a subscription, every unlocked active line accelerates and each effect keeps the
		// touch's offset from the grabbed line; otherwise only the grabbed line speeds up.
		if (accelerating) {
			allAccelerate = false;
			if (GameMgr.getInst ().subscriptionState) {
				allAccelerate = true;
				float addPosY = touchPos.y - curAccelerEngine.transform.position.y;
				foreach (Engine engine in allEngines.Values) {
					if (!engine.isUnlock () || !engine.gameObject.activeSelf) {
						continue;
					}

					engine.beltIn.accelerateSpeed (true, deltaX);
					if (!touchEffectDic.ContainsKey (engine.id)) {
						Transform tf = Instantiate (touchEffectTr);
						tf.position = new Vector3 (touchPos.x - 0.3f, engine.transform.position.y + addPosY, 0);
						touchEffectDic.Add (engine.id, tf);
					} else {
						touchEffectDic [engine.id].position = new Vector3 (touchPos.x - 0.3f, engine.transform.position.y + addPosY, 0);
					}
				}
			} else {
				curAccelerEngine.beltIn.accelerateSpeed (true, deltaX);
			}
		}
	}

	/// <summary>
	/// An id of 0 applies the scale to every unlocked engine; any other id changes only that
	/// engine, if it is unlocked. The scale is stored either way.
	/// </summary>
	public void setProductivityScale(float scale, int id = 0) {
		productivityScale = scale;
		if (id == 0) {
			foreach (Engine engine in allEngines.Values) {
				if (!engine.isUnlock ()) {
					continue;
				}
				engine.setProductivityScale (scale);
			}
		} else if (allEngines [id].isUnlock ()) {
			allEngines [id].setProductivityScale (scale);
		}
	}

	public void setSpeedScale(float scale, int id = 0, bool twoBelt = false) {
		speedScale = scale;
		if (id == 0) {
			foreach (Engine engine in allEngines.Values) {
				if (!engine.isUnlock ()) {
					continue;
				}
				engine.setSpeedScale (scale, twoBelt);
			}
		} else if (allEngines [id].isUnlock ()) {
			allEngines [id].setSpeedScale (scale, twoBelt);
		}
	}

	/// <summary>
	/// The price scale accumulates from 1: scale 2 gives 2, then 3 gives 6, then 0.5 gives 3. The
	/// int cast truncates, and the result never drops below 1.
	/// </summary>
	public void setSellPriceScale(float scale, int id = 0, bool twoBelt = false) {
		sellScale = (int)(sellScale * scale);
		if (sellScale < 1) {
			sellScale = 1;
		}
		if (id == 0) {
			foreach (Engine engine in allEngines.Values) {
				if (!engine.isUnlock ()) {
					continue;
				}
				engine.setSellScale (sellScale);
			}
		} else if (allEngines [id].isUnlock ()) {
			allEngines [id].setSellScale (sellScale);
		}
	}

	/// <summary>
	/// The top unlocked engine is skipped, engines within 6 units of the camera are activated, and
	/// the rest are hidden. Until loading finishes, off-camera engines within 9 units stay active
	/// so they can finish loading.
	/// </summary>
	public void checkInCameraView(float cameraY) {
		foreach (Engine engine in allEngines.Values) {
			if (engine.id == GameMgr.getInst ().maxUnlockEngineID) {
				continue;
			}
			if (inCameraView (engine.transform.position.y, cameraY)) {
				if (!engine.gameObject.activeSelf) {
					if (engine.isLoading()) {
						curLoadingCount++;
					}
					engine.gameObject.SetActive(true);
				}
				// Engines in view but more than two gaps from the camera widen the range that
				// loadNext starts from.
				if (engine.transform.position.y > cameraY + gapH * 2f) {
					cameraViewMaxEngineID = engine.id;
				} else if (engine.transform.position.y < cameraY - gapH * 2f) {
					cameraViewMinEngineID = engine.id;
				}
			} else {
				if (engine.gameObject.activeSelf) {
					if (!loadFinish) {
						if (!inLoadingView (engine.transform.position.y, cameraY)) {
							engine.gameObject.SetActive (false);
							if (engine.isLoading ()) {
								curLoadingCount--;
								// Hiding a loading engine frees a slot, which loadNext gives to
								// another engine.
								loadNext ();
							}
						}
					} else {
						engine.gameObject.SetActive (false);
					}
				}
			}
		}
	}

	private void changeViewID(int id) {
		
	}

	/// <summary>
	/// Engine calls this on its first sale. It frees a loading slot, hides the engine unless it is
	/// on camera, and starts the next load; the top unlocked engine is left alone.
	/// </summary>
	public void hideByLoaded(Engine engine) {
		if (engine.id == GameMgr.getInst ().maxUnlockEngineID) {
			return;
		}

		curLoadingCount--;
		if (!inCameraView (engine.transform.position.y, scrollMove.mainCameraTr.position.y)) {
			engine.gameObject.SetActive (false);
		}
		loadNext ();

	}

	/// <summary>
	/// Both bands centre on the camera: 6 units either way counts as visible, and 9 counts as near
	/// enough to keep loading.
	/// </summary>
	private bool inCameraView(float enginePosY, float cameraY) {
		if (enginePosY > (cameraY - 6f) && enginePosY < (cameraY + 6f)) {
			return true;
		} else {
			return false;
		}
	}

	private bool inLoadingView(float enginePosY, float cameraY) {
		if (enginePosY > (cameraY - 9f) && enginePosY < (cameraY + 9f)) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Steps up from just above the camera range and down from just below it, for at most 42 steps,
	/// and activates the first inactive engine below maxUnlockEngineID that has not sold yet. Each
	/// side stops at a missing id or at maxUnlockEngineID. If nothing is found, loadFinish is set.
	/// </summary>
	private void loadNext() {
		if (curLoadingCount < maxLoadingCount) {
			bool find = false;
			int maxId = cameraViewMaxEngineID + 1;
			int minId = cameraViewMinEngineID - 1;
			bool stop = true;
			bool stopDown = true;
			for (int i = 0; i < 42; i++) { // 从当前视口id 依次向外查询
				if (stop) {
					if (allEngines.ContainsKey (maxId + i)) {
						Engine engine = allEngines [maxId + i];
						if (engine.id < GameMgr.getInst ().maxUnlockEngineID) {
							if (!engine.gameObject.activeSelf && engine.isLoading ()) {
								engine.gameObject.SetActive (true);
								curLoadingCount++;
								find = true;
								break;
							}
						} else {
							stop = false;
						}
					} else {
						stop = false;
					}
				}

				if (stopDown) {
					if (allEngines.ContainsKey (minId - i)) {
						Engine engine = allEngines [minId-i];
						if (engine.id < GameMgr.getInst ().maxUnlockEngineID) {
							if (!engine.gameObject.activeSelf && engine.isLoading ()) {
								engine.gameObject.SetActive (true);
								curLoadingCount++;
								find = true;
								break;
							}
						} else {
							stopDown = false;
						}
					} else {
						stopDown = false;
					}
				}

				if (!stopDown && !stop) {
					break;
				}
			}
			if (!find) {
				loadFinish = true;
			}
		}
	}

	private IEnumerator hideEngineEarnGold() {
		while (true) {
			yield return new WaitForSeconds (Random.Range (0.1f, 0.4f));
			hideEarnGold = 0;
			GameMgr.getInst ().addGold (hideEarnGold, true);
		}
	}

	/// <summary>
	/// Wraps the Prefabs/emoji prefab in a PrefabPool and registers it in beltPool unless the
	/// options already contain it; renaming the prefab lets Spawn find it by pbName.
	/// </summary>
	public void createPoolPrefab(string pbName) {
		PrefabPool prefabPool = new PrefabPool (Resources.Load<Transform> ("Prefabs/emoji/" + pbName));
		if (!beltPool._perPrefabPoolOptions.Contains (prefabPool)) {
			prefabPool.prefab.name = pbName;

			beltPool._perPrefabPoolOptions.Add (prefabPool);
			beltPool.CreatePrefabPool (beltPool._perPrefabPoolOptions[beltPool._perPrefabPoolOptions.Count - 1]);
		}
	}
}
