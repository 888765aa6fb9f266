/*
 * Shows one timed buff. init picks an icon by event type, then a coroutine counts info.times down
 * once per second. Each tick updates the text and fill bar, and once the count reaches zero the
 * item asks the event UI to remove it. updateUI switches a VIP buff to a full bar with fixed text
 * and stops the countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class BuffItem : MonoBehaviour
{
    Text timeTxt;
    Image bar;
    Image icon;
    [HideInInspector]
    public EventBuffInfo info;
    int totalTime;

    int h;
    int s;

    string timeStr=string.Empty;
    private void Awake()
    {
        timeTxt = transform.Find("timeTxt").GetComponent<Text>();
        timeTxt.text = "00:00";

        bar = transform.Find("bar").GetComponent<Image>();

        icon = transform.Find("timeIcon").GetComponent<Image>();
    }

    public void init(EventBuffInfo info)
    {
        this.info = info;
        totalTime = info.totalTime;

        // Types not listed in the switch keep this default icon.
        string path = "emoji";
        switch (info.type)
        {
            case gameEventType.mysteriousGift:
                path = "bouns_03";
                break;
            case gameEventType.productivityAccelerate:
                path = "bouns_02";
                break;
            case gameEventType.virusAccelerate:
                path = "bouns_01";
                break;
            case gameEventType.ads:
                path = "pic00";
                break;
        }
        loadIcon(path);
        // Fill is remaining over total. The 1f forces float division, so 30 of 60 gives 0.5 rather
        // than integer 0.
        bar.fillAmount = info.times*1f/ totalTime;
        updateTime();
        StartCoroutine(downTime());
    }
    public void updateUI()
    {
        totalTime = info.totalTime;

        if (info.isVip)
        {
            bar.fillAmount = 1;
            timeTxt.text = "VIP x2";
            // Stopping every coroutine ends the countdown, so a VIP buff never reaches removeEvent
            // from here.
            StopAllCoroutines();
        }
    }
    IEnumerator downTime()
    {
        while (true)
        {
            // WaitForSeconds uses scaled time, so the countdown pauses while Time.timeScale is 0.
            yield return new WaitForSeconds(1);
            info.times--;
            updateTime();
            bar.fillAmount = info.times*1f / totalTime;
            if (info.times<=0)
            {
                removeEvent();
            }
        }
    }
    void updateTime()
    {
        // h receives info.times divided by 60 and s the remainder. 125 gives h 2 and s 5, shown as
        // 02:05.
        h = info.times / 60;
        s = info.times - h * 60;
        if (h < 10 && s < 10)
        {
            timeTxt.text = "0" + h + ":0" + s;
        }
        else if (h < 10)
        {
            timeTxt.text = "0" + h + ":" + s;
        }
        else if (s < 10)
        {
            timeTxt.text = h + ":0" + s;
        }
        else
        {
            timeTxt.text = h + ":" + s;
        }
    }
    void removeEvent()
    {
        GameUIMgr.getInst().eventUI.removeBuffItem(this);
    }
    void loadIcon(string path)
    {
        icon.sprite = Resources.Load("Icon/" + path, typeof(Sprite)) as Sprite;
    }
}
