/*
 * Popup for raising one belt's speed level. initUI caches the engine info and fills the panel. The
 * upgrade button spends the shown cost, raises the level by one, refreshes the panel and reports 1
 * through the callback. updateUI reads the current level, prices the next step and sets the button
 * and price colour by affordability or the level cap. It also shows current against next-level
 * sell price, productivity and belt speed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class BeltLevelUpUI : BaseUI
{
    int engineId;
    EngineInfo info;
    BigInteger oneUpGold;
    int lv;
    Button upBtn;
    Text priceTxt;
    Action<int> callBack;
    /// <summary>
    /// Level cap: at or above it the button is disabled and the price reads Max.
    /// </summary>
    int maxLv = 100;

    Transform bg;
    /// <summary>
    /// Must run before initUI, which relies on bg being found here.
    /// </summary>
    private void Awake()
    {
        bg = transform.Find("bg");
        priceTxt = bg.Find("goldText").GetComponent<Text>();
        upBtn = bg.Find("upButton").GetComponent<Button>();
    }
    void Start()
    {
        Button closeBtn = bg.Find("closeButton").GetComponent<Button>();
        closeBtn.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });
        upBtn.onClick.AddListener(() =>
        {
            // Affordability is checked again on click, because the button state was set when
            // updateUI last ran.
            if (GameMgr.getInst().canBuy(oneUpGold))
            {
                GameMgr.getInst().upGradeEngine(info.id, BeltUpType.beltSpeed, 1,oneUpGold);
                updateUI();
                callBack(1);
            }
        });
    }
    public void initUI(Action<int> callBack,int engineId)
    {
        playAtion(bg);
        this.callBack = callBack;
        this.engineId = engineId;
        // info is kept, and later calls use its id rather than engineId.
        info = GameMgr.getInst().getEngineInfo(engineId);
        bg.Find("icon").GetComponent<Image>().sprite = Resources.Load("Icon", typeof(Sprite)) as Sprite;
        updateUI();
    }

    public void updateUI()
    {
        lv = info.lv;

        LevelInfo levelInfo = GameDataMgr.getInst().levelData.getConfigByBeltId(info.id);
        bg.Find("titleText").GetComponent<Text>().text = levelInfo.name;
        // The price is computed and written before the cap check, which may replace the text with
        // Max.
        oneUpGold = GameMgr.getInst().getBeltUpNeedGold(info.id, BeltUpType.beltSpeed,lv);

        priceTxt.text ="$"+ GameMgr.getInst().getUnitOnePointString(oneUpGold);

        if (lv >= maxLv)
        {
            upBtn.interactable = false;
            priceTxt.text = "Max";
            priceTxt.color = new Color(75 / 255.0f, 75 / 255.0f, 75 / 255.0f);
        }
        else
        {
            if (GameMgr.getInst().canBuy(oneUpGold))
            {
                upBtn.interactable = true;
                priceTxt.color = new Color(76 / 255.0f, 123 / 255.0f, 59 / 255.0f);
            }
            else
            {
                upBtn.interactable = false;
                priceTxt.color = new Color(75 / 255.0f, 75 / 255.0f, 75 / 255.0f);
            }
        }
        
        int toLv = lv + 1;
        BigInteger curPrice = GameMgr.getInst().getSellPrice(info.id, lv);
        //产量
        int curProductivity = GameMgr.getInst().getProductivity(lv);
        //流速
        int curBelt = (int)(GameMgr.getInst().getBeltSpeed(lv) * -100f);

        BigInteger outPrice = 0;
        int maxProductivity = 0;
        int maxBelt = 0;

        // True only once lv is at least 100, since lv 100 gives toLv 101. The next-level column
        // then repeats the current values.
        if (toLv > maxLv)
        {
            outPrice = curPrice;
            maxProductivity = curProductivity;
            maxBelt = curBelt;
        }
        else
        {//下一级
            outPrice = GameMgr.getInst().getSellPrice(info.id, lv+1);
            maxProductivity = GameMgr.getInst().getProductivity(lv + 1);
            maxBelt = (int)(GameMgr.getInst().getBeltSpeed(lv + 1) * -100f);
        }

        //货币
        bg.Find("item0").Find("fromLvText").GetComponent<Text>().text = GameMgr.getInst().getUnitOnePointString(curPrice);
        bg.Find("item0").Find("toLvText").GetComponent<Text>().text = GameMgr.getInst().getUnitOnePointString(outPrice);
        //生产效率
        bg.Find("item1").Find("fromLvText").GetComponent<Text>().text = curProductivity + "";
        bg.Find("item1").Find("toLvText").GetComponent<Text>().text = maxProductivity + "";
        //流速
        bg.Find("item2").Find("fromLvText").GetComponent<Text>().text = curBelt + "";
        bg.Find("item2").Find("toLvText").GetComponent<Text>().text = maxBelt + "";
    }
}
