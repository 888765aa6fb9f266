/*
 * Holds the player's running state (level, gold, experience still needed, engines, buffs and event
 * counters) as a scene singleton. Awake copies it from the current archive and needs GameDataMgr's
 * tables loaded first; save writes it back and stamps the save time, which the next Awake turns
 * into offline seconds. Gold earned through addGold also lowers needExp, and addExp levels up once
 * needExp reaches zero, creating any engine the new level unlocks. Prices, speeds and sale values
 * are closed-form functions of engine id and level, and the string helpers shorten BigInteger
 * amounts with suffixes from the unit table.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class GameMgr:MonoBehaviour
{
	public delegate void BeltUpBtnEvent (int id,BeltUpType type);
	public delegate void LanguageEvent(string dataStr);
	//当前等级
	[HideInInspector]
	public int level = 0;
	//最大等级
	[HideInInspector]
	public int maxLevel=0;
	//最大解锁引擎ID
	[HideInInspector]
	public int maxUnlockEngineID = 1;
	//金币数
	private BigInteger _gold;
	//经验
	private BigInteger _needExp;
	/// <summary>
	/// Full experience of the current level. needExp counts down from it to zero, and expUnit is
	/// the power of 1000 both are reduced by for the progress bar.
	/// </summary>
	private BigInteger maxExp;
	private int expUnit;
	//当前等级信息
	[HideInInspector]
	public LevelInfo curLevelInfo;
	//登陆次数
	[HideInInspector]
	public int loginNum = 0;
	//最后下线时间
	private long lastOffLineTime;
	//当前等级在线时间
	[HideInInspector]
	public float lvOnlineTime=0;
	//VIP加速截止时间
	[HideInInspector]
	public string vipAccelerateTime=string.Empty;
	//皮带传送带加快按钮按下事件处理
	public BeltUpBtnEvent beltUpBtnEvent;
	//修改语言文本事件
	public LanguageEvent languageEvent;
	//引擎ID引擎Info
	private Dictionary<int,EngineInfo> engineDic = new Dictionary<int, EngineInfo>();
	//buff列表
	[HideInInspector]
	public List<EventBuffInfo> buffLst;
	//单位列表
	public List<string> unitLst;

	[HideInInspector]
	public int offLineBuffSecond;
	[HideInInspector]
	public int offLineSecond;
	[HideInInspector]
	public int guideIndex = 0;//0为完成引导
	[HideInInspector]
	public int useBuffNum = 0;
	[HideInInspector]
	public bool secretAgree = false;
	public CommonWorkFlow.Callback subscriptionEvent;
	[HideInInspector]
	public bool subscriptionState = false;
	[HideInInspector]
	public bool canControl = true;//是否能控制
	[HideInInspector]
	public int virusAccelerateNum = 0;
	[HideInInspector]
	public int productivityAccelerateNum = 0;
	[HideInInspector]
	public int mysteriousGiftNum = 0;
	[HideInInspector]
	public int superAccelerateNum = 0;
	[HideInInspector]
	public int mysteriousStatueNum = 0;
	[HideInInspector]
	public bool isEvaluate = false;
	public int rejectEvaluateNum = 0;
	public bool isRemoveAds = false;

	private string tmpStr;
	private static GameMgr inst;
	public BigInteger gold
	{
		get{return _gold;}
		set
		{
			_gold = value;

		}
	}
	public BigInteger needExp
	{
		get{return _needExp;}
		set
		{
			_needExp = value;

		}
	}

	public int dragNum = 0;
	public int upEngineNum = 0;
	//从开始运行到现在时间
	public int playTime = 0;
	public string preAutoOpenEvaluateTime = string.Empty;

	public double preInterstitialAdsTimes
	{
		get{return _preInterstitialAdsTimes;}
		set
		{
			_preInterstitialAdsTimes = value;
		}
	}
	double _preInterstitialAdsTimes=0;
	public static GameMgr getInst()
	{
		return inst;
	}

	void Awake()
	{
		_preInterstitialAdsTimes = 0;
		inst = this;
		// Must run after GameDataMgr has finished loading, since the unit, level and archive data
		// are all read here.
		unitLst = GameDataMgr.getInst ().unitData.unitAllData;
		Archive archive = ArchiveMgr.getInst ().curArchive;
		level = archive.level;
		// Gold and needExp are stored as decimal strings and parsed in base 10.
		gold = new BigInteger (archive.gold, 10);
		engineDic = archive.engineDic;
		// An archive without engines or buffs gets empty collections, so later code can iterate
		// without null checks.
		if(engineDic == null)
		{
			engineDic = new Dictionary<int, EngineInfo> ();
		}
		buffLst = archive.buffLst;
		if (buffLst == null) 
		{
			buffLst = new List<EventBuffInfo> ();
		}
		lastOffLineTime = archive.lastOffLineTime;
		needExp = new BigInteger (archive.needExp, 10);
		lvOnlineTime = archive.lvOnlineTime;
		guideIndex = archive.guideIndex;
		useBuffNum = archive.useBuffNum;
		secretAgree = archive.secretAgree;
		subscriptionState = archive.subscriptionState;
		vipAccelerateTime = archive.vipAccelerateTime;
		virusAccelerateNum = archive.virusAccelerateNum;
		productivityAccelerateNum = archive.productivityAccelerateNum;
		mysteriousGiftNum = archive.mysteriousGiftNum;
		superAccelerateNum = archive.superAccelerateNum;
		mysteriousStatueNum = archive.mysteriousStatueNum;
		isEvaluate = archive.isEvaluate;
		rejectEvaluateNum = archive.rejectEvaluateNum;
		isRemoveAds = archive.isRemoveAds;
		preAutoOpenEvaluateTime = archive.preAutoOpenEvaluateTime;
		maxLevel = GameDataMgr.getInst ().levelData.allData.Count;
		// inst is already set above, which getExp needs because it calls back into
		// GameMgr.getInst.
		curLevelInfo = GameDataMgr.getInst ().levelData.getConfigByLv (level);
		maxExp = curLevelInfo.getExp ();

		expUnit = curLevelInfo.expUnit;

		// State 2 counts as unlocked here and in getUnlockEngineNum; the highest unlocked id is
		// kept.
		foreach (EngineInfo info in engineDic.Values)
		{
			if (info.state == 2)
			{
				if (info.id > maxUnlockEngineID)
				{
					maxUnlockEngineID = info.id;
				}
			}
		}
		loginNum = archive.loginNum;
		// Incremented before the check, so a value of 1 means the first launch on this archive.
		loginNum++;
		//第一次进入
		if (loginNum == 1) 
		{
			// First launch: zero gold, a full level of needExp, offline time measured from now,
			// and engine 1 created and marked unlocked. maxUnlockEngineID keeps its default of 1.
			gold = 0;
			lastOffLineTime = GameDataUtils.getCurTicks ();
			needExp = curLevelInfo.getExp ();
			EngineInfo info = createEngineInfo (1);
			info.state = 2;
			PlatformHelper.getInst ().umengLevel (2, 1);
			archive.preLoginDay = GameDataUtils.getCurDayString ();
			archive.loginDay = 1;
		} 
		else
		{
			string curLoginDay = GameDataUtils.getCurDayString ();
			// Only a change of calendar day counts as a new login day; the daily event is reported
			// while at most 7 days have passed since birthDay, which is parsed as yyyyMMdd.
			if (curLoginDay != archive.preLoginDay) 
			{
				archive.loginDay++;

				System.DateTime birthDay = DateTime.ParseExact(archive.birthDay, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
				int days = System.DateTime.Now.Subtract (birthDay).Days;
				if (days <= 7) 
				{			
					PlatformHelper.getInst ().AGEverydayLoginEvent (days, level, maxUnlockEngineID);
				}
			}	
			archive.preLoginDay = curLoginDay;
		}

		// Runs last, once buffLst and lastOffLineTime are settled in both branches.
		setOfflineSecond ();
	}

	void Start()
	{
		playTime = 0;
		StartCoroutine (timeCount ());
	}

	/// <summary>
	/// Counts seconds since Start. Because playTime only rises, the evaluate wait prompt fires once
	/// at 120 s and the automatic prompt once at 600 s.
	/// </summary>
	private IEnumerator timeCount()
	{
		while (true) 
		{
			yield return new WaitForSeconds (1);
			playTime++;
			if (playTime == 120) 
			{
				GameUIMgr.getInst ().autoOpenEvaluateUIWait ();
			} 
			else if (playTime == 600) 
			{
				GameUIMgr.getInst ().autoOpenEvaluateUI ();
			}
		}
	}
		
	/// <summary>
	/// Offline time is the tick difference since the last stamp, in whole seconds, and nothing
	/// changes below 120 s. Otherwise the newest ads buff, found from the end of the list, adds its
	/// remaining time, capped at the offline time, to offLineBuffSecond: 300 s away with 100 s left
	/// gives 300 + 100 = 400. The offline time is then taken off each ads buff, those going below
	/// zero are removed, and every other buff is dropped.
	/// </summary>
	public void setOfflineSecond()
	{
		TimeSpan ts = new TimeSpan (GameDataUtils.getCurTicks () - lastOffLineTime);
		offLineSecond = (int)ts.TotalSeconds;
		offLineBuffSecond = offLineSecond;
		Debug.Log (">>>>>>>>>>>>>>>>>setOfflineSecond:" + offLineSecond);
		if (offLineSecond >= 120) 
		{
			for (int i = buffLst.Count-1; i >= 0; i--) 
			{
				if (buffLst [i].type == gameEventType.ads) 
				{
					if (buffLst [i].times >= offLineSecond) 
					{
						offLineBuffSecond += offLineSecond;
					} 
					else 
					{
						offLineBuffSecond += buffLst [i].times;
					}
					break;
				}
			}

			// Resetting the stamp means a later call measures only the time after this one.
			lastOffLineTime = GameDataUtils.getCurTicks ();
			for (int i = buffLst.Count-1; i >= 0; i--) 
			{
				if (buffLst [i].type == gameEventType.ads) 
				{
					buffLst [i].times -= offLineSecond;
					if (buffLst [i].times < 0) 
					{
						buffLst.RemoveAt (i);
					}
				} 
				else 
				{
					buffLst.RemoveAt (i);
				}
			}
		}
	}

	/// <summary>
	/// Gold is clamped at zero. Positive amounts with exp true also count toward levelling: earning
	/// 100 gold calls addExp(-100).
	/// </summary>
	public void addGold(BigInteger num,bool exp = true)
	{
		gold += num;
		gold = gold < 0? 0:gold;
		if (num > 0&&exp) {
			addExp (num*-1);
		}
	}

	public void addExp(BigInteger num)
	{
		// needExp counts down, so callers pass negative amounts; the clamp at zero is where
		// canUpLevel allows a level up.
		needExp += num;
		needExp = needExp<0?0:needExp;
		// Filling the level levels up and offers 60 seconds of the top line's output as a reward;
		// while another tip shows, the next sale after it closes levels up.
		if (!GameUIMgr.getInst ().havaTip () && upGradeLevel ())
		{
			GameUIMgr.getInst ().openTip (TipType.lvUpTip, (state) => {}, 60);
		}
	}

	/// <summary>
	/// 购买
	/// </summary>
	/// <param name="num"></param>
	public bool buy(BigInteger num)
	{
		// Deducts only when the balance covers the cost; otherwise gold is unchanged and false is
		// returned.
		if ((gold-num) >=0)
		{
			gold -= num;
			return true;
		}
		return false;
	}

	/// <summary>
	/// 是否能买
	/// </summary>
	/// <returns><c>true</c>, if buy was caned, <c>false</c> otherwise.</returns>
	/// <param name="num">Number.</param>
	public bool canBuy(BigInteger num)
	{
		if (num <= gold)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 升级
	/// </summary>
	public bool upGradeLevel()
	{
		// Refills needExp and maxExp from the next level's config and resets lvOnlineTime. A level
		// with a positive unlockBeltID creates that engine in state 0 and tells BeltScroll to show
		// it.
		if (canUpLevel ()) 
		{
			level++;
			curLevelInfo = GameDataMgr.getInst().levelData.getConfigByLv(level);
			maxExp = needExp = curLevelInfo.getExp();
			expUnit = curLevelInfo.expUnit;
			if (curLevelInfo.unlockBeltID > 0) 
			{
				createEngineInfo (curLevelInfo.unlockBeltID);
				BeltScroll.getInst ().unlockEngine (curLevelInfo.unlockBeltID, level);
			}
			lvOnlineTime = 0;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Scans the level table in list order and unlocks only the first engine with an id above
	/// curbeltID whose level has already been reached.
	/// </summary>
	public void checkNextEngineCanUnlock(int curbeltID)
	{
		List<LevelInfo> allData = GameDataMgr.getInst().levelData.allData;
		foreach (LevelInfo info in allData)
		{
			if (info.unlockBeltID > curbeltID && info.level <= level)
			{
				BeltScroll.getInst().unlockEngine(info.unlockBeltID, info.level);
				break;
			}
		}
	}

	/// <summary>
	/// 能否升级
	/// </summary>
	/// <returns><c>true</c>, if upgrade level was caned, <c>false</c> otherwise.</returns>
	public bool canUpLevel()
	{
		// maxLevel is the row count of the level table, so levelling stops there.
		if (level < maxLevel && needExp <= 0)
		{
			return true;
		}
		return false;
	}

	public bool canAdsUpLevel()
	{
		// Besides a video being available or an active subscription, only levels 12, 16, 20 and so
		// on qualify.
		return (SDKSupervisorDemo._ins.HasVideoADS||subscriptionState) && level >= 12 && level%4 == 0;
	}

	public bool isMaxUnlockEngine(int id)
	{
		if (id == maxUnlockEngineID)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Gets the up level bar value.
	/// </summary>
	/// <returns>The up level bar value.</returns>
	public float getUpLevelBarValue()
	{
		// Both values are cut to whole units of 1000^expUnit before dividing: maxExp 5000 and
		// needExp 2000 with expUnit 1 give 3 / 5 = 0.6.
		return getIntByUnit (maxExp - needExp, expUnit) * 1.0f / getIntByUnit (maxExp, expUnit);
	}

	/// <summary>
	/// 皮带or流水线or传送带or工作室升级
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="type">Type.</param>
	public void upGradeEngine(int id,BeltUpType type,int upLvNum,BigInteger gold)
	{
		// The id must already be in engineDic, or the indexer throws. The level rises only if buy
		// succeeds, and BeltScroll is refreshed after the attempt.
		EngineInfo info = engineDic[id];
		if (buy (gold)) 
		{
			info.lv += upLvNum;
		}
		if (upLvNum == 1) {
			upEngineNum++;
		}

		BeltScroll.getInst ().updateEngine (id, type);
	}

	public BigInteger getBeltUpNeedGold(int id,BeltUpType type,int lv)
	{
		// Quadratic in level, then scaled by 10^(id-1) for engines after the first. Belt level 3
		// costs 50·9 − 150 + 250 = 550, which on engine 3 becomes 55000. The float is truncated to
		// long, so the default formula at level 2 gives 22, not 22.5.
		BigInteger num;
		switch (type) 
		{
		case BeltUpType.belt:
			num = (long)(50 * Mathf.Pow (lv,2) - 50*lv + 250);
			break;
		case BeltUpType.productivity:
			num = (long)(25 * Mathf.Pow (lv,2) - 25*lv + 25);
			break;
		default:
			num = (long)(12.5 * Mathf.Pow (lv,2) - 20*lv + 12.5);
			break;
		}
		if (id != 1) 
		{
			num *= new BigInteger (10).pow (id-1);
		}
		return num;
	}

	//获取已开启的引擎
	public int getOpenEngineNum()
	{
		return engineDic.Count;
	}
	//已解锁的引擎
	public int getUnlockEngineNum()
	{
		int num = 0;
		foreach (EngineInfo info in engineDic.Values)
		{
			if (info.state == 2)
			{
				num++;
			}
		}
		return num;
	}
	/// <summary>
	/// Gets the can unlock engine number.
	/// </summary>
	/// <returns>The can unlock engine number.</returns>
	public int getCanUnlockEngineNum()
	{
		return engineDic.Count;
	}

	/// <summary>
	/// Determines if can unlock engine the specified id.
	/// </summary>
	/// <returns><c>true</c> if is can unlock engine the specified id; otherwise, <c>false</c>.</returns>
	/// <param name="id">Identifier.</param>
	public bool isCanUnlockEngine(int id)
	{
		// Precondition: id is a key of engineDic. An engine can be unlocked if it already is, if
		// id - 1 has no entry, or if id - 1 is unlocked.
		if (engineDic [id].state != 2)
		{
			if (engineDic.ContainsKey (id - 1))
			{
				if (engineDic [id - 1].state == 2)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return true;
			}
		}
		else
		{
			return true;
		}
	}

	/// <summary>
	/// 根据parentID获取引擎Info
	/// </summary>
	/// <returns>The engine info.</returns>
	public EngineInfo getEngineInfo(int id)
	{
		if (engineDic.ContainsKey (id)) 
		{
			return engineDic [id];
		}
		return null;
	}

	/// <summary>
	/// 创建引擎Info
	/// </summary>
	/// <returns>The engine info.</returns>
	/// <param name="id">Parent identifier.</param>
	public EngineInfo createEngineInfo(int id)
	{
		// New engines start at level 1 with state 0; Dictionary.Add throws if the id already
		// exists.
		EngineInfo info = new EngineInfo();
		info.id = id;
		info.state = 0;
		info.lv = 1;
		info.unlockAdsNum = 0;
		engineDic.Add(id,info);
		return info;
	}

	/// <summary>
	/// 创建Buff
	/// </summary>
	/// <param name="type">Type.</param>
	public EventBuffInfo createBuff(gameEventType type)
	{
		// Only these three event types get a timed buff, in seconds; any other type returns null
		// and adds nothing.
		int time = 0;
		switch(type)
		{
		case gameEventType.mysteriousGift:
			time = 60;
			break;
		case gameEventType.productivityAccelerate:
			time = 30;
			break;
		case gameEventType.virusAccelerate:
			time = 60;
			break;
		default:
			return null;
		}
		EventBuffInfo buff = new EventBuffInfo ();
		buff.type = type;
		buff.totalTime = buff.times = time;
		buffLst.Add (buff);
		return buff;
	}

	/// <summary>
	/// 创建广告Buff
	/// </summary>
	/// <returns>The buff by ads.</returns>
	/// <param name="times">Times.</param>
	public EventBuffInfo createBuffByAds(int times)
	{
		EventBuffInfo buff = new EventBuffInfo ();
		buff.type = gameEventType.ads;
		// Ads buffs are the only kind that can survive an absence of 120 s or more in
		// setOfflineSecond.
		buff.totalTime = buff.times = times;
		buffLst.Add (buff);
		return buff;
	}

	/// <summary>
	/// Gets the event buff info.
	/// </summary>
	/// <returns>The event buff info.</returns>
	/// <param name="type">Type.</param>
	public EventBuffInfo getEventBuffByType(gameEventType type)
	{
		for (int i = buffLst.Count,j = 0; j < i; j++) 
		{
			if (buffLst [j].type == gameEventType.ads) 
			{
				return buffLst [j];
			}
		}
		return null;
	}

	public void removeBuff(EventBuffInfo info)
	{
		buffLst.Remove (info);
	}

	/// <summary>
	/// Usage counters per event type; they are saved with the archive, and getBuffNum gives 0 for
	/// types not listed.
	/// </summary>
	public void addBuffNum(gameEventType type)
	{
		switch(type)
		{
		case gameEventType.mysteriousGift:
			mysteriousGiftNum++;
			break;
		case gameEventType.mysteriousStatue:
			mysteriousStatueNum++;
			break;
		case gameEventType.productivityAccelerate:
			productivityAccelerateNum++;
			break;
		case gameEventType.superAccelerate:
			superAccelerateNum++;
			break;
		case gameEventType.virusAccelerate:
			virusAccelerateNum++;
			break;
		default:
			break;
		}
	}

	public int getBuffNum(gameEventType type)
	{
		int num = 0;
		switch(type)
		{
		case gameEventType.mysteriousGift:
			num = mysteriousGiftNum;
			break;
		case gameEventType.mysteriousStatue:
			num = mysteriousStatueNum;
			break;
		case gameEventType.productivityAccelerate:
			num = productivityAccelerateNum;
			break;
		case gameEventType.superAccelerate:
			num = superAccelerateNum;
			break;
		case gameEventType.virusAccelerate:
			num = virusAccelerateNum;
			break;
		default:
			break;
		}
		return num;
	}

	/// <summary>
	/// 获取生产力
	/// </summary>
	/// <returns>The productivity.</returns>
	/// <param name="lv">Lv.</param>
	public int getProductivity(int lv)
	{
		// Linear in level: level 1 gives 20, level 5 gives 44.
		return 20 + (lv - 1) * 6;
	}
	/// <summary>
	/// 获取传送带速度
	/// </summary>
	/// <returns>The belt speed.</returns>
	/// <param name="lv">Lv.</param>
	public float getBeltSpeed(int lv)
	{
		// Negative and growing in size with level: level 10 gives -0.98. The other speed getters
		// use the same formula.
		return -0.6f - 0.038f * lv;
	}
	/// <summary>
	/// 获取齿轮研磨机速度
	/// </summary>
	/// <returns>The gear grinder speed.</returns>
	/// <param name="lv">Lv.</param>
	public float getGearGrinderSpeed(int lv)
	{
		return -0.6f - 0.038f * lv;
	}
	/// <summary>
	/// 获取奶油制作速度
	/// </summary>
	/// <returns>The cream create speed.</returns>
	/// <param name="lv">Lv.</param>
	public float getCreamCreateSpeed(int lv)
	{
		return -0.6f - 0.038f * lv;
	}
	/// <summary>
	/// 获取奶油产出速度
	/// </summary>
	/// <returns>The cream move speed.</returns>
	/// <param name="lv">Lv.</param>
	public float getCreamMoveSpeed(int lv)
	{
		return -0.6f - 0.038f * lv;
	}
	/// <summary>
	/// 获取工作室出售价格
	/// </summary>
	/// <returns>The sell price.</returns>
	/// <param name="id">Identifier.</param>
	/// <param name="lv">Lv.</param>
	public BigInteger getSellPrice(int id,int lv)
	{
		// Engine 1 starts at 5 and adds 1 per level. Later engines start at 50, add 5 per level
		// and scale by 10^(id-2), so engine 3 at level 2 sells for 55 · 10 = 550.
		if (id == 1)
		{
			return 5 + (lv-1);
		}
		else
		{
			return  (50+ 5*(lv-1)) * new BigInteger(10).pow(id-2);
		}
	}
	/// <summary>
	/// Gets the offline gold.
	/// </summary>
	/// <returns>The offline gold.</returns>
	/// <param name="times">Times.</param>
	public BigInteger getOffLineGold(int times)
	{
		// Values are scanned from the end and the first unlocked engine found is used: its sale
		// price times productivity, per 240 seconds of times. Engine 2 at level 1 over 240 s gives
		// 50 · 20 · 240 / 240 = 1000. With no engines the result is 0.
		List<EngineInfo> engineInfoLst = new List<EngineInfo> (engineDic.Values);
		EngineInfo info = null;
		for (int i = engineInfoLst.Count-1; i >= 0 ; i--) 
		{
			info = engineInfoLst [i];
			if (info.state == 2) {
				break;
			}
		}
		if (info != null) 
		{
			BigInteger preGold = getSellPrice (info.id, info.lv);
			return preGold * getProductivity(info.lv) * times/240;
		}
		return 0;
	}

	public void sendBeltUpBtnEvent(int id,BeltUpType type)
	{
		if (beltUpBtnEvent != null) 
		{
			beltUpBtnEvent (id, type);
		}
	}

	/// <summary>
	/// 转成大数
	/// </summary>
	/// <returns>The big integer.</returns>
	/// <param name="num">Number.</param>
	/// <param name="unitNum">Unit number.</param>
	public BigInteger getBigInteger(int num,int unitNum)
	{
		// Each unit is a factor of 1000: getBigInteger(5, 2) is 5,000,000.
		return num * new BigInteger (10).pow (unitNum*3);
	}
	/// <summary>
	/// 单位转换success
	/// </summary>
	/// <returns>The unit string.</returns>
	/// <param name="bigNum">Big number.</param>
	public string getUnitString(BigInteger bigNum)
	{
		// Keeps the leading group of up to three digits and appends the suffix for the number of
		// dropped groups. 1234567 has 7 digits, so unitNum = ceil(7/3) - 1 = 2 and the result is
		// "1" + unitLst[2]. More groups than the table holds returns the plain digits.
		tmpStr = bigNum.ToString ();
		int unitNum = Mathf.CeilToInt(tmpStr.Length/3.0f) -1;
		if (unitNum >= unitLst.Count) {
			Debug.LogWarning (">>>>>>>>>>>>>>>out range max unit!!!!!!!!!!!!");
			return tmpStr;
		}
		tmpStr = tmpStr.Substring (0, tmpStr.Length-unitNum*3)+unitLst[unitNum];
		return tmpStr;
	}

	public string getUnitOnePointString(BigInteger bigNum)
	{
		tmpStr = bigNum.ToString ();
		int unitNum = Mathf.CeilToInt(tmpStr.Length/3.0f) -1;
		if (unitNum >= unitLst.Count) {
			Debug.LogWarning (">>>>>>>>>>>>>>>out range max unit!!!!!!!!!!!!");
			return tmpStr;
		}
		// Keeps one extra digit as a decimal, dropped when it is 0: 1234567 gives "1.2" and
		// 1034567 gives "1", each followed by unitLst[2].
		if (tmpStr.Length > 3)
		{
			tmpStr = tmpStr.Substring (0, tmpStr.Length - unitNum * 3 + 1);
			tmpStr = (tmpStr.Substring (tmpStr.Length - 1, 1) == "0" ? tmpStr.Substring (0, tmpStr.Length - 1) : tmpStr.Insert (tmpStr.Length - 1, "."));
		}
		return tmpStr + unitLst[unitNum];
	}


	public string getUnitSpaceString(BigInteger bigNum,int needUnitNum)
	{
		tmpStr = bigNum.ToString ();
		int totalUnitNum = Mathf.CeilToInt(tmpStr.Length/3.0f);
		// needUnitNum is how many three-digit groups to keep, comma-separated: 1234567 with 2
		// gives "1,234" + unitLst[1]. When no group would be cut, or too many, the whole number is
		// comma-grouped instead: 1234567 with 3 gives "1,234,567".
		int unitNum = totalUnitNum - needUnitNum;
		if (unitNum >= unitLst.Count || unitNum <= 0) 
		{
			if (tmpStr.Length > 3)
			{
				for (int i = 0; i < totalUnitNum-1 ; i++) 
				{
					// Each inserted comma shifts later positions by one, hence the extra i in the
					// index.
					tmpStr = tmpStr.Insert (tmpStr.Length - (3*(i+1)+i), ",");
				}
			}
			return tmpStr;
		}
		tmpStr = tmpStr.Substring (0, tmpStr.Length-unitNum*3);
		for (int i = 0; i < needUnitNum-1 ; i++) 
		{
			tmpStr = tmpStr.Insert (tmpStr.Length - (3*(i+1)+i), ",");
		}
		return tmpStr+unitLst[unitNum];
	}
	/// <summary>
	/// Gets the int by unit.
	/// </summary>
	/// <returns>The int by unit.</returns>
	/// <param name="bigNum">Big number.</param>
	/// <param name="unit">Unit.</param>
	public int getIntByUnit(BigInteger bigNum,int unit)
	{
		// Integer division drops everything below the chosen unit before converting to int.
		return (bigNum/new BigInteger (10).pow (unit * 3)).IntValue ();
	}

	public bool hasRemoveAds()
	{
		if (subscriptionState || isRemoveAds) 
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// engineDic and buffLst are assigned by reference, so the archive shares these collections.
	/// lastOffLineTime is stamped with the current ticks, and the next setOfflineSecond measures
	/// from it.
	/// </summary>
	public void save(Archive archive)
	{
		archive.level = level;
		archive.gold = gold.ToString ();
		archive.engineDic = engineDic;
		archive.loginNum = loginNum;
		archive.needExp = needExp.ToString ();
		archive.buffLst = buffLst;
		lastOffLineTime = GameDataUtils.getCurTicks ();
		archive.lastOffLineTime = lastOffLineTime;
		archive.guideIndex = guideIndex;
		archive.useBuffNum = useBuffNum;
		archive.secretAgree = secretAgree;
		archive.subscriptionState = subscriptionState;
		archive.vipAccelerateTime = vipAccelerateTime;
		archive.virusAccelerateNum = virusAccelerateNum;
		archive.productivityAccelerateNum = productivityAccelerateNum;
		archive.mysteriousGiftNum = mysteriousGiftNum;
		archive.superAccelerateNum = superAccelerateNum;
		archive.mysteriousStatueNum = mysteriousStatueNum;
		archive.isEvaluate = isEvaluate;
		archive.rejectEvaluateNum = rejectEvaluateNum;
		archive.isRemoveAds = isRemoveAds;
		archive.preAutoOpenEvaluateTime = preAutoOpenEvaluateTime;
		Debug.Log (">>>>>>>>>>>>>save finish");
	}

	void OnApplicationFocus(bool isfocus) 
	{
		Debug.Log(">>>>>>>>>>>>>>>gameMgr isfocus:" + isfocus);
	}
	void OnApplicationPause(bool isPause) 
	{
		Debug.Log(">>>>>>>>>>>>>>>gameMgr Pause:" + isPause); 
	}
	void OnApplicationQuit()
	{
		Debug.Log(">>>>>>>>>>>>>>>gameMgr quit"); 
	}
}
