/*
 * One upgrade row for an engine and an upgrade type, capped at level 100. A single button buys one
 * level, and a bulk button buys several. initUI wires the buttons and subscribes to GameMgr's
 * upgrade-button event, and updateUI, polled by EngineUI, redraws price and affordability. Buying
 * one level broadcasts that event, so the other rows hide their bulk buttons while this one offers
 * its own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class OneUpUI : MonoBehaviour
{
    private BeltUpType type;
    public Button upBtn;
    public Image upIconImg;
    public Button upBtnMore;

    private EngineUI parentClass;
    public Text outTxt;
    public Transform outIcon;
    public Text priceTxt;
    public Text priceMoreTxt;
    public Text priceMoreNumTxt;
    private int upNum;

    BigInteger oneUpGold;
    BigInteger moreUpGold;
    int lv;
    int id;
    bool canUpdate;
    Vector2 outIconOriPos;
    int maxLv = 100;

    void Awake()
    {
        outIconOriPos = outIcon.GetComponent<RectTransform>().anchoredPosition;
    }
    void Start()
    {

    }

    void OnDestroy()
    {
        // Keeps GameMgr's event from calling a destroyed row.
        GameMgr.getInst().beltUpBtnEvent -= receiveEvent;
    }

    public void initUI(int id, int lv, BeltUpType type, EngineUI parentClass)
    {
        // Subscribed once however often the row is initialised, and unsubscribed in OnDestroy.
        GameMgr.getInst().beltUpBtnEvent -= receiveEvent;
        GameMgr.getInst().beltUpBtnEvent += receiveEvent;
        this.parentClass = parentClass;
        this.id = id;
        this.lv = lv;

        this.type = type;
        upBtn.onClick.RemoveAllListeners();
        upBtnMore.onClick.RemoveAllListeners();
        upBtn.onClick.AddListener(() =>
        {
            // Uses oneUpGold as last priced by updateUI; at guide step 1 on engine 1's speed row
            // the guide is then closed.
            GameMgr.getInst().upGradeEngine(id, type, 1, oneUpGold);
            GameMgr.getInst().sendBeltUpBtnEvent(id, type);
            showMoreUpBtn(true);
            if(GameMgr.getInst().guideIndex == 1 && type == BeltUpType.beltSpeed && id == 1 && GameUIMgr.getInst().guide.isGuiding())
            {
                GameUIMgr.getInst().guide.removeGuide();
                PlatformHelper.getInst().GADesignEvent("Guide_LineLvUp");
            }
        });
        upBtnMore.onClick.AddListener(() =>
        {
            // Buys upNum levels for moreUpGold, both as last computed by updateUpMoreUI.
            GameMgr.getInst().upGradeEngine(id, type,  upNum, moreUpGold);
        });
        showMoreUpBtn(false);
        updateUI(lv);
    }

    public void updateUI(int lv, string otherData = "")
    {
        this.lv = lv;
        // Productivity rows show the rate passed in otherData per minute; other rows show the
        // level.
        if(type == BeltUpType.productivity)
        {
            outTxt.text = otherData + "/Min";
        }else
        outTxt.text = lv + "";
        // At level 100 or more the bulk button is hidden, the single button disabled and greyed,
        // and the price reads Max.
        if (this.lv >= maxLv)
        {
            if (upBtnMore.IsActive())
            {
                showMoreUpBtn(false);
            }
            upBtn.interactable = false;
            priceTxt.text = "Max";
            priceTxt.color = new Color(75f / 255f, 75f / 255f, 75f / 255f);
            ImageGrey.OnImageGrey(upIconImg);
        }
        else
        {
            oneUpGold = GameMgr.getInst().getBeltUpNeedGold(id, type, lv);
            priceTxt.text = "$"+GameMgr.getInst().getUnitOnePointString(oneUpGold);
            if (GameMgr.getInst().canBuy(oneUpGold))
            {
                if(GameMgr.getInst().guideIndex == 1 && type == BeltUpType.beltSpeed && id == 1 && !GameUIMgr.getInst().guide.isGuiding())
                {
                    // When affordable, engine 1's speed row at guide step 1 starts the guide if
                    // none is showing.
                    GameUIMgr.getInst().guide.createGuide(2, transform.parent.parent.parent);
                }
                upBtn.interactable = true;
                priceTxt.color = new Color(76f / 255f, 123f / 255f, 59f / 255f);
                upIconImg.material = null;
            }
            else
            {
                upBtn.interactable = false;
                priceTxt.color = new Color(75f / 255f, 75f / 255f, 75f / 255f);
                ImageGrey.OnImageGrey(upIconImg);
            }
            if (upBtnMore.IsActive())
            {
                updateUpMoreUI();
            }
        }
    }

    public void upGradeByAds()
    {
        if (isMaxLv()) return;
        // Same count rule as EngineUI's ad upgrade: at level 99 one free level is granted.
        int count = 0;
        for (int i = 0; i < 3; i++)
        {
            if (lv + i >= maxLv) break;
            count++;
        }
        GameMgr.getInst().upGradeEngine(id, type, count, 0);
    }

    public void showMoreUpBtn(bool show)
    {
        // Showing restores the icon's original position and recomputes the offer, which can hide
        // the button again; hiding moves the icon 40 units down.
        if (show)
        {
            upBtnMore.gameObject.SetActive(true);
            outIcon.GetComponent<RectTransform>().anchoredPosition = outIconOriPos;
            updateUpMoreUI();
        }
        else if (upBtnMore.IsActive())
        {
            upBtnMore.gameObject.SetActive(false);
            outIcon.GetComponent<RectTransform>().anchoredPosition = outIconOriPos - new Vector2(0, 40);
        }
    }

    void updateUpMoreUI()
    {
        upNum = 0;
        moreUpGold = 0;
        // Checks up to 10 following levels, stopping at 100, so level 95 checks 5; each level
        // whose price still fits the gold together with the running total is counted.
        for (int i = 0; i < 10; i++)
        {
            if (lv + i >= maxLv) break;
            BigInteger needGold = GameMgr.getInst().getBeltUpNeedGold(id, type, lv + i);
            if (GameMgr.getInst().canBuy(moreUpGold + needGold))
            {
                upNum++;
                moreUpGold += needGold;
            }
        }
        // Fewer than 3 affordable levels hides the bulk button.
        if (upNum < 3)
        {
            showMoreUpBtn(false);
        }
        else
        {
            priceMoreTxt.text = "$" + GameMgr.getInst().getUnitOnePointString(moreUpGold);
            priceMoreNumTxt.text = "" + upNum;
        }
    }

    void receiveEvent(int id,BeltUpType type)
    {
        // An upgrade on another engine or of another type hides this row's bulk button; the same
        // engine and type leave it alone.
        if(id != this.id)
        {
            showMoreUpBtn(false);
        }
        else if(type != this.type)
        {
            showMoreUpBtn(false);
        }

    }

    public bool isMaxLv()
    {
        if(lv >= maxLv)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
