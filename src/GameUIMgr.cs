/*
 * Runs the game's top-level UI as a single instance. At startup it may open the language panel. EU
 * players who have not agreed yet see the consent screen first, and everyone else goes straight to
 * the offline-earnings tip. The player's choice in that tip is logged as an analytics event and
 * can lead to the subscription screen. Panels are loaded from Resources and parented under this
 * object. A separate path asks for a review, putting it off until there is enough play time and
 * limiting it to once per day.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class GameUIMgr : MonoBehaviour {
    public CommonTipUI tipUI;
    public EventUI eventUI;
    public BeltLevelUpUI beltLevelUpUI;
    public SubscriptionUI subscriptionUI;
    

    public Guide guide;
    /// <summary>
    /// Set in Awake, so getInst returns null until an instance has woken, and the last instance to
    /// wake replaces any earlier one.
    /// </summary>
    static GameUIMgr inst;

    /// <summary>
    /// The review panel that is open now, if there is one. Unity treats a destroyed object as
    /// false, so a new panel can open once this one is destroyed.
    /// </summary>
    Transform evaluatePanelUIClone;

    /// <summary>
    /// Set when a review prompt was held back for too little play time, so that
    /// autoOpenEvaluateUIWait can try it again later.
    /// </summary>
    bool haveWaitEvaluate;

    public static GameUIMgr getInst()
    {
        return inst;
    }


    void Awake()
    {
        inst = this;
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("languageID", -1) == -1)
        {
            openLanguageUI(true);
        }
        // For EU players who have not agreed, the consent screen's close callback shows the
        // offline earnings, so the earnings come after consent.
        if (PlatformHelper.getInst().isEU())
        {
            if(!GameMgr.getInst().secretAgree)
            {
                // The consent screen opens after a 0.1 second tween interval instead of directly
                // inside Start.
                DOTween.Sequence().AppendInterval(0.1f).AppendCallback(() =>
                {
                    openSecret(true);
                });
                
            }
            else
            {
                showOfflineEarn(true);
            }
        }
        else
        {
            showOfflineEarn(true);
        }
        PlatformHelper.getInst().showBanner(true);
    }

    public void openSecret(bool isGameStart)
    {
        Transform secretClone = Instantiate(Resources.Load<Transform>("Prefabs/UI/secretUI"));
        secretClone.SetParent(transform, false);
        // When the screen closes, the offline earnings are shown first if this was the startup
        // call, then consent is stored, and then the panel is destroyed.
        secretClone.GetComponent<SecretUI>().showStart(() =>
        {
            if (isGameStart)
            {
                showOfflineEarn(isGameStart);
            }
            GameMgr.getInst().secretAgree = true;

            Destroy(secretClone.gameObject);
        });
    }

    public void openSetUI()
    {
        Transform set = Resources.Load<Transform>("Prefabs/UI/setUI");
        Transform setClone = Instantiate(set);
        setClone.SetParent(transform, false);
    }

    public void openLanguageUI(bool isStart=false)
    {
        Transform languageClone = Instantiate(Resources.Load<Transform>("Prefabs/UI/languagePanelUI"));
        languageClone.SetParent(transform, false);
        if (isStart)
        {
            Destroy(languageClone.gameObject);
        }
    }

    public void openBeltLevelUpUI(Action<int> ation,int beltId)
    {
        // The panel is activated before initUI receives the callback and the belt id.
        beltLevelUpUI.gameObject.SetActive(true);
        beltLevelUpUI.initUI(ation, beltId);
    }

    public void showOfflineEarn(bool isGameStart = false)
    {
        Debug.Log(">>>>>>>>>>offline second：" + GameMgr.getInst().offLineSecond);
        int second = GameMgr.getInst().offLineSecond;
        int offLineBuffSecond = GameMgr.getInst().offLineBuffSecond;
        // Only an absence of 120 seconds or more shows the tip. A shorter absence goes straight to
        // the subscription check when the game is starting.
        if (GameMgr.getInst().offLineSecond >= 120)
        {
            // Seconds beyond 28400 are taken off the buff time. With 30000 offline seconds and
            // 5000 buff seconds, the tip gets 5000 - 1600 = 3400.
            if (second > 28400) offLineBuffSecond =offLineBuffSecond-(second - 28400);
            if (GameMgr.getInst().subscriptionState)
            {
                PlatformHelper.getInst().GADesignEvent("OffLine_IsVIP_Appear");
            }
            else
            {
                PlatformHelper.getInst().GADesignEvent("OffLine_NotVIP_Appear");
            }
            // The tip hands back a state code. Each known code logs its analytics event, and codes
            // below 10 also run the subscription check when the game is starting.
            openTip(TipType.offLineTip, (state) =>
            {
                if (isGameStart&&state<10)
                {
                    autoOpenSubscriptionUI();
                }
                if (state == 1)
                {
                    PlatformHelper.getInst().GADesignEvent("OffLine_NotVIP_1Click_Ads", 0);
                }
                else if(state==2)
                {
                    PlatformHelper.getInst().GADesignEvent("OffLine_NotVIP_1Click_Ads", 1);
                }
                else if (state == 3)
                {
                    PlatformHelper.getInst().GADesignEvent("OffLine_NotVIP_2Click_Ads", 2);
                }
                else if(state==5)
                {
                    PlatformHelper.getInst().GADesignEvent("OffLine_IsVIP_Click");
                }
                else if (state == 11)
                {
                    if (GameMgr.getInst().hasRemoveAds())
                    {
                        PlatformHelper.getInst().GADesignEvent("OffLine _NoADS _1Click");
                    }
                    else
                    {
                        PlatformHelper.getInst().GADesignEvent("OffLine_NotVIP_1Click");
                    }
                }
                else if (state == 12)
                {
                    PlatformHelper.getInst().GADesignEvent("OffLine_NotVIP_2Click");
                }

            }, offLineBuffSecond);

            // Both counters are reset once the tip has been requested, so a later call does not
            // show the same earnings again.
            GameMgr.getInst().offLineSecond = 0;
            GameMgr.getInst().offLineBuffSecond = 0;
        }
        else if (isGameStart)
        {
            autoOpenSubscriptionUI();
        }
    }

    void autoOpenSubscriptionUI()
    {
        // The screen opens only when engine 4 or higher is unlocked and the login count is at
        // least 10000 and divisible by 3. For example, 10002 passes and 10001 does not.
        if (GameMgr.getInst().maxUnlockEngineID >= 4 && GameMgr.getInst().loginNum >= 10000 && GameMgr.getInst().loginNum % 3 == 0)
        {
            subscriptionUI.openSubscriptionUI();
            PlatformHelper.getInst().GADesignEvent("Subscribe_SystemCall");
        }
    }

    public void autoOpenEvaluateUI()
    {
        // The prompt is dropped after six refusals, while a panel is open, or once the player has
        // reviewed. With under 120 seconds of play it is put off instead.
        if (GameMgr.getInst().rejectEvaluateNum >= 6)
        {
            return;
        }
        if (evaluatePanelUIClone)
        {
            return;
        }
        if (GameMgr.getInst().isEvaluate)
        {
            return;//用户已评论
        }
        if (GameMgr.getInst().playTime < 120)
        {
            haveWaitEvaluate = true;
            return;
        }
        createEvaluate();
    }

    public void autoOpenEvaluateUIWait()
    {
        // This goes straight to createEvaluate, so only createEvaluate's own checks apply here.
        if (haveWaitEvaluate)
        {
            createEvaluate();
        }
    }

    void createEvaluate()
    {
        // The deferred flag is cleared whatever happens next, so one deferral leads to at most one
        // retry.
        haveWaitEvaluate = false;
        if (evaluatePanelUIClone)
        {
            return;
        }
        // Comparing day strings limits the automatic prompt to once per day. The day is stored
        // only when a panel is actually created.
        if (GameDataUtils.getCurDayString() == GameMgr.getInst().preAutoOpenEvaluateTime)
        {
            return;
        }
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        evaluatePanelUIClone = Instantiate(Resources.Load<Transform>("Prefabs/UI/EvaluatePanel"));
        evaluatePanelUIClone.SetParent(transform, false);
        GameMgr.getInst().preAutoOpenEvaluateTime = GameDataUtils.getCurDayString();
    }

    public void openTip(TipType type,Action<int> callBack, int tipInt=0,string tipStr= "")
    {
        // Without an assigned, living tipUI nothing opens and the callback never runs.
        if (tipUI)
        {
            tipUI.openTip(type, callBack, tipInt, tipStr);
        }
    }

    public bool havaTip()
    {
        if (tipUI)
        {
            return tipUI.havaTip;
        }
        return false;
    }

}
