/*
 * Builds the panel for one engine in one of three looks, chosen by initUI from the engine's info.
 * Locked shows the required level. Unlockable offers a gold button and a three-view ad counter.
 * Unlocked shows an upgrade row, an ad upgrade button and a belt upgrade button. Each unlock path
 * sets info.state to 2 and hands the engine to BeltScroll, and the unlock and ad-upgrade paths
 * call the ice cream machine's upGrade so its cream slots follow the new level. autoUpdate then
 * polls updateUI.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EngineUI : MonoBehaviour {
    EngineInfo info;
	[HideInInspector]
	public Engine engine;
    public Button adsUpBtn;
    public Button beltUpBtn;
    public Transform upBtnTr;
    public Transform lockPre;
    public Transform canLockPre;

    Transform lockTr;
    Transform canlockTr;
    Button moneyBtn;
    Button adsBtn;
    /// <summary>
    /// Unlock price, filled by unlockNeedGold; the gold button and BeltUnLockUI read it.
    /// </summary>
    BigInteger unlockGoldNum;
    
    void Start()
    {
        
    }

    /// <summary>
    /// Loops forever, calling updateUI at a random interval of 0.15 to 0.3 seconds; updateUI reads
    /// info, so the loop belongs after initUI.
    /// </summary>
    public System.Collections.IEnumerator autoUpdate() {
        while (true) {
            updateUI();
            yield return new WaitForSeconds(Random.Range(0.15f, 0.3f));
        }
    }

    int openLv;
	public void initUI(EngineInfo info,int openLv,Engine engine) {
		this.engine = engine;
        this.info = info;
        this.openLv = openLv;
        // A null info, or an engine GameMgr won't allow to unlock, gets the locked look, which
        // shows only the required level and hides the upgrade row.
        if (info == null || !GameMgr.getInst().isCanUnlockEngine(info.id)) {//locked
            lockTr = Instantiate(lockPre);
            lockTr.SetParent(transform, false);
            upBtnTr.gameObject.SetActive(false);
            lockTr.Find("Text").GetComponent<Text>().text = "Level " + openLv;
        }else if (info.state == 2) {//unlocked
            // An unlock panel left by an earlier initUI call is removed before the upgrade row
            // appears.
            if(canlockTr)
                Destroy(canlockTr.gameObject);
            upBtnTr.gameObject.SetActive(true);
            upBtnTr.GetComponentInChildren<OneUpUI>().initUI(info.id, info.lv, BeltUpType.beltSpeed, this);
            
            // The old listeners go first, so calling initUI twice on the same panel stacks no
            // duplicate handlers.
            adsUpBtn.onClick.RemoveAllListeners();
            beltUpBtn.onClick.RemoveAllListeners();
            adsUpBtn.onClick.AddListener(() => {
                PlatformHelper.getInst().GADesignEvent("LineLvUp_Click");
                if (SDKSupervisorDemo._ins.HasVideoADS) {
                    SDKSupervisorDemo._ins.ShowADS(2, 0, () => {
                        if (info.lv >= 100) return;
                        // Grants up to three levels without passing 100: at level 98 the loop
                        // counts 98 and 99, stops at 100 and grants 2.
                        int count = 0;
                        for (int i = 0; i < 3; i++)
                        {
                            if (info.lv + i >= 100) break;
                            count++;
                        }

                        // Ad levels are granted at a price of 0; upGrade then lets the ice cream
                        // machine add slots for the new level.
                        GameMgr.getInst().upGradeEngine(info.id, BeltUpType.earn, count, 0);
                        PlatformHelper.getInst().GADesignEvent("LineLvUp_Ads", 2);
                        engine.beltOut.iceCream.upGrade();
                    });
                }
            });
            
            beltUpBtn.onClick.AddListener(() => {
                // The belt level-up window reports back through this callback; only state 1
                // refreshes the ice cream machine.
                GameUIMgr.getInst().openBeltLevelUpUI((state) => {
                    if(state == 1)
                        engine.beltOut.iceCream.upGrade();
                }, info.id);
            });
        
            updateAdsBtn();
        } else {//can unlocked
            if (lockTr)
                Destroy(lockTr.gameObject);
            upBtnTr.gameObject.SetActive(false);
            canlockTr = Instantiate(canLockPre);
            canlockTr.SetParent(transform, false);

            moneyBtn = canlockTr.Find("moneyBtn").GetComponent<Button>();
            // With enough gold a click takes the price, marks the engine unlocked and hands it to
            // BeltScroll; with too little gold it does nothing.
            moneyBtn.onClick.AddListener(() => {
                if (GameMgr.getInst().canBuy(unlockGoldNum)) {
                    GameMgr.getInst().addGold(-unlockGoldNum, true);
					info.state = 2;
                    PlatformHelper.getInst().umengLevel(1,info.id-1);
                    PlatformHelper.getInst().umengLevel(2, info.id);
                    if (info.id == 6 || info.id == 12 || info.id == 20)
                    {
                        PlatformHelper.getInst().faceBookEvent("{\"type\":unlock,\"line\":"+ info.id+"}");
                    }
                    BeltScroll.getInst().unlockEngine(info.id,openLv);
                    // Unlocking engine 2 while the third guide step is showing closes the guide
                    // and starts a 15-second event timer; otherwise engines 5 and 12 open the
                    // evaluate window.
                    if (info.id == 2 && GameMgr.getInst().guideIndex == GuideType.Third && GameUIMgr.getInst().guide.isGuiding())
                    {
                        GameUIMgr.getInst().guide.removeGuide();
                        GameUIMgr.getInst().eventUI.startEventTime(15);
                        PlatformHelper.getInst().GADesignEvent("Guide_Unlock");
                    }
                    else if (info.id == 5 || info.id == 12)
                    {
                        GameUIMgr.getInst().autoOpenEvaluateUI();
                    }
                    engine.beltOut.iceCream.upGrade();
                }
            });
            // unlockNeedGold also stores the price in unlockGoldNum, so this call must come before
            // BeltUnLockUI.init below and before any click reads the price.
            moneyBtn.transform.Find("Text").GetComponent<Text>().text = "$"+unlockNeedGold();
            
            canlockTr.GetComponent<BeltUnLockUI>().init(info.id, unlockGoldNum);

            adsBtn = canlockTr.Find("adsBtn").GetComponent<Button>();
            Text adsTxt = adsBtn.transform.Find("Text").GetComponent<Text>();
            adsTxt.text = info.unlockAdsNum + "/3";
            // Each finished video adds one to unlockAdsNum and updates the counter; the third
            // unlocks the engine as gold does, minus the guide handling. With no video available a
            // click only records the click event.
            adsBtn.onClick.AddListener(() => {
                PlatformHelper.getInst().GADesignEvent("LineUnlock_Click");
                if (SDKSupervisorDemo._ins.HasVideoADS) {
                    SDKSupervisorDemo._ins.ShowADS(2, 0, () => {
                        info.unlockAdsNum++;
                        adsTxt.text = info.unlockAdsNum + "/3";
                        if (info.unlockAdsNum >= 3) {
                            info.state = 2;
                            PlatformHelper.getInst().umengLevel(1, info.id - 1);
                            PlatformHelper.getInst().umengLevel(2, info.id);
                            BeltScroll.getInst().unlockEngine(info.id, openLv);
                            if(info.id == 6 || info.id == 12 || info.id == 20)
                            {
                                PlatformHelper.getInst().faceBookEvent("{\"type\":unlock,\"line\":" + info.id + "}");
                            }
                            if(info.id == 5 || info.id == 12)
                            {
                                GameUIMgr.getInst().autoOpenEvaluateUI();
                            }
                            engine.beltOut.iceCream.upGrade();

                        }
                        // Sent after every finished video, whether or not it unlocked the engine.
                        PlatformHelper.getInst().GADesignEvent("LineUnlock_Ads", 2);
                    });
                }
            });
        }
    }

    /// <summary>
    /// Sets unlockGoldNum from the engine id and returns it formatted by GameMgr: engines 2, 3 and
    /// 4 have fixed prices, other ids cost 1032 × 10^(id-1), so engine 5 costs 10,320,000.
    /// </summary>
    string unlockNeedGold()
    {
        if (info.id == 2) {
            unlockGoldNum = 200;
        } else if(info.id == 3)
        {
            unlockGoldNum = 45000;
        }else if(info.id == 4)
        {
            unlockGoldNum = 800000;
        }else{
            unlockGoldNum = 1032 * new BigInteger(10L).pow(info.id-1);
        }
        return GameMgr.getInst().getUnitOnePointString(unlockGoldNum);
    }
	/// <summary>
	/// Redraws the upgrade row only while it is shown, then refreshes the ad upgrade button.
	/// </summary>
	public void updateUI() {
        if (upBtnTr.gameObject.activeSelf)
            upBtnTr.GetComponentInChildren<OneUpUI>().updateUI(info.lv);
        updateAdsBtn();
    }

    void updateAdsBtn()
    {
        // Hidden at level 100 and above, and for engine ids below 3; otherwise clickable only
        // while a video ad is available, with gold text and a cleared icon material, or grey text
        // and an icon greyed by ImageGrey.
        if (info.lv >= 100 || info.id < 3)
        {
            adsUpBtn.gameObject.SetActive(false);
        }
        else
        {
            adsUpBtn.interactable = SDKSupervisorDemo._ins.HasVideoADS;
            if (adsUpBtn.IsInteractable())
            {
                adsUpBtn.transform.Find("Text").GetComponent<Text>().color = new Color(198f / 255f, 133f / 255f, 37f / 255f);
                adsUpBtn.transform.Find("icon").GetComponent<Image>().material = null;
            }
            else
            {
                adsUpBtn.transform.Find("Text").GetComponent<Text>().color = new Color(75f / 255f, 75f / 255f, 75f / 255f);
                ImageGrey.OnImageGrey(adsUpBtn.transform.Find("icon").GetComponent<Image>());
            }
        }
    }
}
