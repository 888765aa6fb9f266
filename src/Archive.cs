/*
 * Holds the player's saved state: Archive keeps level, currency strings, counters and flags, a map
 * of EngineInfo records keyed by engine id, and a list of EventBuffInfo records. BinarySaver
 * writes and reads the whole object graph, and its binder accepts only these three classes,
 * gameEventType and core primitives, strings and generic collections, so reading fails for a field
 * of any other type.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Archive
{
    //角色信息
    public int level = 1;
    /// <summary>
    /// gold and needExp hold numbers as digit strings; the test archive sets a 45-digit gold, past
    /// the range of any built-in integer type.
    /// </summary>
    public string gold = "0";
    public string needExp = "0";
    public string vipAccelerateTime = string.Empty;
    public int loginNum;
    public long lastOffLineTime;
    public float lvOnlineTime;
    public int useBuffNum;//使用buff次数
    public Dictionary<int, EngineInfo> engineDic;
    public List<EventBuffInfo> buffLst;
    public int guideIndex;
    public bool subscriptionState;
    public bool secretAgree;
    public int virusAccelerateNum;
    public int productivityAccelerateNum;
    public int mysteriousGiftNum;
    public int superAccelerateNum;//超级加速器个数
    public int mysteriousStatueNum;//神秘雕像
    public bool isEvaluate;//是否已经评价
    public int rejectEvaluateNum;//拒绝评价次数
    public string birthDay;
    public bool isRemoveAds;//是否移除广告
    public string preLoginDay;//上次登陆时间
    public int loginDay;//连续登陆天数
    public string preAutoOpenEvaluateTime;//上次自动打开评价时间
}

[Serializable]
public class EngineInfo
{
    public int id;
    public int lv;
    public int state;//0未解锁，1金钱解锁，2广告解锁
    public int unlockAdsNum;//解锁所用的广告量
}

[Serializable]
public class EventBuffInfo
{
    public gameEventType type;
    public int times;//总的可用次数
    public int totalTime;//时间，单位天
    public bool isVip;
}
