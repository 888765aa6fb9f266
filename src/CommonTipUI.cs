/*
 * Reward popup for event, offline and level-up tips. openTip activates the panel, resets child
 * TipObjects and the button layout, then fills text, icon and goldNum for the tip type. The click
 * handlers registered in Awake grant goldNum, doubled or tripled on the video and VIP buttons.
 * They report numeric codes through the callback and close the panel after 0.1 seconds. While
 * enabled, the panel follows subscription changes through updateGoldTxt and polls video-ad
 * availability each second to enable the second button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using brameno.JCustom;
using System;

public class CommonTipUI : BaseUI
{
    Transform tip;
    Transform txtTr;
    Text titleTxt;
    Text msgTxt;
    Image iconImg;

    Text sureTxt;
    Text sureTxt2;
    Text earnTxt;
    Text btnEarnTxt;
    Text btnEarnTxt2;
    Text btnEarnLabelTxt;
    Text btnEarnLabelTxt2;
    Transform btnEarn;
    Transform btnEarn2;
    Transform btnEarnBg;
    Transform btnEarnBg2;

    Transform btnEarnBgVip;
    Transform btnEarnVip;

    Vector3 oriPos;
    Vector3 oriScale;

    Action<int> callBack;

    BigInteger goldNum;

    TipType curTipType;

    /// <summary>
    /// Set true by openTip and false only when close finishes.
    /// </summary>
    [HideInInspector] public bool havaTip;
    private void Awake()
    {
        tip = transform.Find("tip");
        titleTxt = tip.Find("titleTxt").GetComponent<Text>();
        msgTxt = tip.Find("msgTxt").GetComponent<Text>();
        earnTxt = tip.Find("earnTxt").GetComponent<Text>();
        btnEarn = tip.Find("sureButton");
        btnEarn2 = tip.Find("sureButton2");

        btnEarnVip = tip.Find("sureButtonVIP");

        btnEarn.GetComponent<Button>().onClick.AddListener(() =>
        {
            // Display-only panels grant nothing and report only code 0.
            if (onlyTip)
            {//只是展示
                callBack(0);
                StartCoroutine(close());
            }
            else
            {
                // Code 11 is reported before any branch, so the callback sees it ahead of the
                // outcome code.
                callBack(11);
                if (curTipType == TipType.eventStatueTip)
                {
                    // Statue rewards skip the interstitial check and pass false as addGold's
                    // second argument.
                    GameMgr.getInst().addGold(goldNum, false);
                    callBack(0);
                }
                else
                {
                    // True for any tip that is not a level-up, or a level-up at level 5 or higher.
                    // A level-up at level 3 takes the else branch, gets gold at once and reports
                    // 0.
                    if ((curTipType == TipType.lvUpTip && GameMgr.getInst().level >= 5) || curTipType != TipType.lvUpTip)
                    {
                        // An interstitial is considered only when at least 90 seconds have passed
                        // since preInterstitialAdsTimes, both values taken from
                        // getCurDayTotalSeconds.
                        if ((GameDataUtils.getCurDayTotalSeconds() - GameMgr.getInst().preInterstitialAdsTimes) >= 90)
                        {
                            //是否开始广告
                            if (SDKSupervisorDemo._ins.HasScreenADS && !GameMgr.getInst().hasRemoveAds())
                            {
                                // Gold, code 2 and the new ad timestamp are applied only inside
                                // the ad's completion delegate.
                                SDKSupervisorDemo._ins.ShowADS(1, 1, delegate ()
                                {
                                    GameMgr.getInst().addGold(goldNum, curTipType == TipType.offLineTip);
                                    callBack(2);
                                    GameMgr.getInst().preInterstitialAdsTimes = GameDataUtils.getCurDayTotalSeconds();
                                });
                            }
                            else
                            {
                                GameMgr.getInst().addGold(goldNum, curTipType == TipType.offLineTip);
                                callBack(1);
                            }
                        }
                        else
                        {
                            GameMgr.getInst().addGold(goldNum, curTipType == TipType.offLineTip);
                            callBack(0);
                        }
                    }
                    else
                    {
                        GameMgr.getInst().addGold(goldNum, curTipType == TipType.offLineTip);
                        callBack(0);
                    }
                }
                // close is started here without waiting for the ad delegate to run.
                StartCoroutine(close());
            }
        });

        btnEarn2.GetComponent<Button>().onClick.AddListener(() =>
        {
            callBack(12);
            // With no video ad available, only code 12 is reported and the panel stays open.
            // checkAds disables this button in that state on its next poll.
            if (SDKSupervisorDemo._ins.HasVideoADS)
            {
                SDKSupervisorDemo._ins.ShowADS(2, 0, delegate ()
                {
                    callBack(3);
                    GameMgr.getInst().addGold(goldNum*2,curTipType==TipType.offLineTip);
                    StartCoroutine(close());
                });
            }
        });

        btnEarnVip.GetComponent<Button>().onClick.AddListener(() =>
        {
            callBack(5);
            // Offline tips pay three times goldNum and every other type twice, matching the label
            // written in updateGoldTxt.
            GameMgr.getInst().addGold(goldNum*(curTipType==TipType.offLineTip?3:2), curTipType == TipType.offLineTip);
            StartCoroutine(close());
        });

        // Both label fields and both earn-text fields resolve to the same child Text, so writing
        // through either changes one text.
        btnEarnLabelTxt = btnEarn.Find("Text").GetComponent<Text>();
        btnEarnLabelTxt2 = btnEarn2.Find("Text").GetComponent<Text>();

        btnEarnTxt = btnEarn.Find("Text").GetComponent<Text>();
        btnEarnTxt2 = btnEarn2.Find("Text").GetComponent<Text>();

        btnEarnBg = btnEarn.Find("earnbg");
        btnEarnBg2 = btnEarn2.Find("earnbg");

        btnEarnBgVip = btnEarnVip.Find("earnbg");

        iconImg = tip.Find("icon").GetComponent<Image>();

        oriScale = tip.localScale;

        oriPos = tip.GetComponent<RectTransform>().anchoredPosition;
    }

    void setInteractableEarnBtn2(bool b)
    {
        btnEarn2.GetComponent<Button>().interactable = b;
        if (b)
        {
            btnEarn2.Find("Text").GetComponent<Text>().color = new Color(68/255.0f, 114 / 255.0f, 52 / 255.0f);
            // A null material returns the image to the default UI material, undoing the grey
            // applied in the else branch.
            btnEarn2.Find("Image").GetComponent<Image>().material = null;
        }
        else
        {
            btnEarn2.Find("Text").GetComponent<Text>().color = new Color(75/255.0f, 75 / 255.0f, 75 / 255.0f);
            ImageGrey.OnImageGrey(btnEarn2.Find("Image").GetComponent<Image>());
        }

    }
    public override void OnEnable()
    {
        base.OnEnable();
        // Subscribed here and removed in OnDisable, so subscription changes refresh the reward
        // buttons only while the panel is shown.
        GameMgr.getInst().subscriptionEvent += updateGoldTxt;
        // The polling coroutine stops when the panel is deactivated, and a fresh one starts on
        // each enable.
        StartCoroutine(checkAds());
    }
    public override void OnDisable()
    {
        base.OnDisable();
        GameMgr.getInst().subscriptionEvent -= updateGoldTxt;
    }
    bool onlyTip;
    int tipInt;
    string tipStr;
    public void openTip(TipType tipType, Action<int> callBack, int tipInt = 0, string tipStr = "")
    {
        havaTip = true;
        onlyTip = false;
        // Activating runs OnEnable at once, before the tip fields below are set. The button
        // visibility set next is only a default that the switch and updateGoldTxt may override.
        gameObject.SetActive(true);
        btnEarn2.gameObject.SetActive(true);
        btnEarnBg.gameObject.SetActive(true);
        btnEarn.gameObject.SetActive(true);
        btnEarnVip.gameObject.SetActive(false);
        reset();
        this.tipInt = tipInt;
        this.tipStr = tipStr;
        this.curTipType = tipType;
        this.callBack = callBack;

        switch (tipType)
        {
            case TipType.virusAccelerate:
                //病毒加速
                onlyTip = true;
                showEventTip(GameDataMgr.getInst().getLanguageTxt(23), "bouns_01");
                setOneBtnUI();
                break;
            case TipType.productivityAccelerate:
                //产能加速
                onlyTip = true;
                showEventTip(GameDataMgr.getInst().getLanguageTxt(25), "bouns_02");
                setOneBtnUI();
                break;
            case TipType.mysteriousGift:
                //神秘礼物
                onlyTip = true;
                showEventTip(GameDataMgr.getInst().getLanguageTxt(22), "bouns_03");
                setOneBtnUI();
                break;
            case TipType.superAccelerate:
                //超级加速
                onlyTip = true;
                showEventTip(GameDataMgr.getInst().getLanguageTxt(24),"bouns_04");
                setOneBtnUI();
                break;
            case TipType.eventStatueTip:
                //矿物雕像奖励
                showEventTip(GameDataMgr.getInst().getLanguageTxt(28),"bouns_05");
                break;
            case TipType.offLineTip:
                showOffLineTip();
                break;
            case TipType.lvUpTip:
                showUpLvTip();
                break;
            default:
                break;
        }
        startAtion();
    }
    //发放离线奖励
    public void showOffLineTip()
    {
        GameDataMgr.getInst().setLanguageTxt(msgTxt, 27);

        GameDataMgr.getInst().setLanguageTxt(btnEarnLabelTxt, 8);
        GameDataMgr.getInst().setLanguageTxt(btnEarnLabelTxt2, 9);
        //我获得了离线奖励的xxx
        goldNum = GameMgr.getInst().getOffLineGold(tipInt);

        updateGoldTxt();
        loadIcon("tips_offline");
    }

    public void showEventTip(string msg, string icon)
    {
        msgTxt.text = msg;

        GameDataMgr.getInst().setLanguageTxt(btnEarnLabelTxt, 8);
        GameDataMgr.getInst().setLanguageTxt(btnEarnLabelTxt2, 9);

        goldNum = GameMgr.getInst().getOffLineGold(tipInt);
        // This plain value never stays: updateGoldTxt overwrites it, or the else branch clears it.
        earnTxt.text = goldNum+"";

        if (!onlyTip)
        {
            updateGoldTxt();
        }
        else
        {
            btnEarnLabelTxt.text = "Sure";
            earnTxt.text = string.Empty;
        }

        loadIcon(icon);
    }
    //显示升级
    public void showUpLvTip()
    {
        // The title is hidden for level-up tips.
        titleTxt.gameObject.SetActive(false);
        GameDataMgr.getInst().setLanguageTxt(msgTxt, 10);

        GameDataMgr.getInst().setLanguageTxt(btnEarnLabelTxt, 8);
        GameDataMgr.getInst().setLanguageTxt(btnEarnLabelTxt2, 9);

        goldNum = GameMgr.getInst().getOffLineGold(tipInt);

        updateGoldTxt();
        loadIcon("tips_award");
    }

    void updateGoldTxt()
    {
        earnTxt.text = "$" + GameMgr.getInst().getUnitSpaceString(goldNum, 5);
        // Subscribers see only the VIP button. For an offline tip with goldNum 100 it reads VIP 3x
        // and 300; other types read VIP 2x and 200.
        if (GameMgr.getInst().subscriptionState)
        {


            btnEarnVip.gameObject.SetActive(true);
            btnEarn.gameObject.SetActive(false);
            btnEarn2.gameObject.SetActive(false);

            int multiple = 1;
            if (curTipType == TipType.offLineTip)
            {
                multiple = 3;
            }
            else
            {
                multiple = 2;
            }

            btnEarnVip.Find("Text").GetComponent<Text>().text = "VIP "+ multiple+"x";
            btnEarnBgVip.Find("earnTxt").GetComponent<Text>().text = GameMgr.getInst().getUnitOnePointString(goldNum*multiple);
        }
        else
        {
            btnEarnVip.gameObject.SetActive(false);

            btnEarn.gameObject.SetActive(true);
            btnEarn2.gameObject.SetActive(true);

            btnEarnBg.Find("earnTxt").GetComponent<Text>().text = GameMgr.getInst().getUnitOnePointString(goldNum);
            // The second button shows double goldNum, the amount its video-ad reward pays.
            btnEarnBg2.Find("earnTxt").GetComponent<Text>().text = GameMgr.getInst().getUnitOnePointString(goldNum*2);
        }
       
    }
    void loadIcon(string path)
    {
        iconImg.sprite = Resources.Load("Icon/" + path, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Both parameters are unused; the method only replays the pop-in scale.
    /// </summary>
    public void showAtion(int languageID, Action<int> callBack)
    {
        startAtion();
    }
    void startAtion()
    {
        // Always starts from 0.35 and tweens to scale 1 over 0.4 seconds on unscaled time, unlike
        // playAtion, which returns to the previous scale.
        tip.localScale = new Vector3(0.35f, 0.35f, 1);
        DOTween.Sequence().Append(tip.DOScale(1, 0.4f).SetEase(Ease.OutBack)).SetUpdate(true);

    }
    IEnumerator close()
    {
        // Deactivating runs OnDisable, which unsubscribes, restores control and shows the guide
        // and subscription panels again.
        yield return new WaitForSeconds(.1f);
        havaTip = false;
        gameObject.SetActive(false);
    }

    IEnumerator checkAds()
    {
        while (true)
        {
            if (SDKSupervisorDemo._ins.HasVideoADS)
            {
                setInteractableEarnBtn2(true);
            }
            else
            {
                setInteractableEarnBtn2(false);
            }
            yield return new WaitForSeconds(1);
        }
    }


    void setOneBtnUI()
    {
        // Centres the remaining button horizontally, keeping its y and z.
        btnEarn.localPosition = new Vector3(0, btnEarn.localPosition.y, btnEarn.localPosition.z);
        btnEarn2.gameObject.SetActive(false);
        btnEarnBg.gameObject.SetActive(false);
    }
    void reset()
    {
        // Without includeInactive, only TipObjects on active objects are found; openTip activates
        // the panel before calling this.
        TipObject[] tipObjects = transform.GetComponentsInChildren<TipObject>();
        foreach(var item in tipObjects)
        {
            item.reset();
        }
    }
}
