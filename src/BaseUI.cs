/*
 * Base for popup panels. While a panel is shown, the guide and subscription panels are hidden and
 * GameMgr control is switched off, and disabling or destroying the panel turns them back on. The
 * hide step runs two frames after enabling, so a panel deactivated within those frames stops the
 * coroutine and never hides them. playAtion gives subclasses a pop-in scale tween.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class BaseUI : MonoBehaviour
{

    public void playAtion(Transform tr)
    {
        var oldScaleX = tr.localScale.x;
        // Starts at 0.35 of the current x scale on both x and y; an x scale of 2 starts at 0.7.
        tr.localScale = new Vector3(0.35f * oldScaleX, 0.35f * oldScaleX, 1);
        // DOScale with a float targets all three axes, so z ends at the old x scale.
        // SetUpdate(true) runs the tween on unscaled time, so it still plays when Time.timeScale
        // is 0.
        DOTween.Sequence().Append(tr.DOScale(oldScaleX, 0.4f).SetEase(Ease.OutBack)).SetUpdate(true);
    }


    public virtual void OnEnable()
    {
        StartCoroutine(delayEnable());
    }
    IEnumerator delayEnable()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        if (GameUIMgr.getInst())
        {
            GameUIMgr.getInst().guide.showHide(false);
            GameUIMgr.getInst().subscriptionUI.showHide(false);
            GameMgr.getInst().canControl = false;
        }
    }
    public virtual void OnDisable()
    {
        if (GameUIMgr.getInst())
        {
            GameUIMgr.getInst().guide.showHide(true);
            GameUIMgr.getInst().subscriptionUI.showHide(true);
            GameMgr.getInst().canControl = true;
        }
    }
    /// <summary>
    /// Destroying the panel restores the same state as disabling it.
    /// </summary>
    public virtual void OnDestroy()
    {
        if (GameUIMgr.getInst())
        {
            GameUIMgr.getInst().guide.showHide(true);
            GameUIMgr.getInst().subscriptionUI.showHide(true);
            GameMgr.getInst().canControl = true;
        }
    }
}
