/*
 * Ice cream machine that turns stored material into sold items through a cycle kept in creamState:
 * wait, working, moveOut, moveIn. play starts checkAni, which calls createIce every 0.2 seconds. A
 * slot animation reporting state 0 while working starts moveOut, which sells one item and slides
 * the bottom back. upGrade sizes the number of slots from the engine level.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 冰淇淋机器
/// </summary>
public class IceCream : Mechanism {
    List<ControlAnimation> creamAniLst = new List<ControlAnimation>();
    CreamState creamState;

    /// <summary>
    /// Slots still to be added; held while a cycle runs and added when moveOut finishes.
    /// </summary>
    public int waitingNewCreamPos = 0;//待新位置

    Transform bottomTr;
    float bottomTROriX;
    public List<Transform> penzuilst;
    public ControlAnimation penzuiAni;


    string ani_penzui = "engie_01";
    string ani_create;
    string ani_daiji;
    float aniSpeed = 0.2f;
    float bottomSpeed = 0.5f;
    float gap = 0.6f;

    bool changePenzui = false;
    int _materialNum = 0;
    public int materialNum
    {
        get {
            return _materialNum;
        }
        set {
            _materialNum = value;
        }
    }


    void Start()
    {
        getEngine();
        bottomTr = transform.Find("bottom");
        bottomTROriX = bottomTr.position.x;

        foreach (Transform item in penzuilst)
        {
            item.gameObject.SetActive(false);
        }
        upGrade();
    }
    public override void init(params object[] args)
    {
        // The first argument names the create animation; the idle one is that name plus _daiji.
        ani_create = (string)args[0];
        ani_daiji = ani_create + "_daiji";
    }

    /// <summary>
    /// Takes a slot from the pool and re-centres all slots: three slots with gap 0.6 sit at x -0.6,
    /// 0 and 0.6.
    /// </summary>
    void createNewCreamPos()
    {
        Transform creamAni = MyPool.getInst().getNewCreamAni(engine.creamAniName);
        creamAni.SetParent(bottomTr, true);

        ControlAnimation aniCom = creamAni.GetComponent<ControlAnimation>();
        creamAniLst.Add(aniCom);
        aniCom.init((state)=> {
            if(state == 0 && creamState == CreamState.working){
                moveOut();
            }
        });
        //调整单位位置
        int creamAniNum = creamAniLst.Count;
        float oriX = -(creamAniNum - 1) * gap * 0.5f;
        for (int i = 0; i < creamAniNum; i++)
        {
            creamAniLst[i].transform.localPosition = new Vector3(oriX + gap * i, 0.55f, 0);
        }
    }

    public override void Drive()
    {
    }
    /// <summary>
    /// Applied only on change: velocity -1 gives an animation speed of 0.3 and a 1-second slide,
    /// and running slot animations take the new speed.
    /// </summary>
    public override void setVelocity(float v)
    {
        if (velocity != v)
        {
            velocity = v;
            aniSpeed = velocity * -0.3f;
            bottomSpeed = velocity * -1;
            changeSpeed();
        }
    }
    public override void setOriVelocity(float v)
    {
    }

    void changeSpeed()
    {
        foreach (var item in creamAniLst)
        {
            item.changeSpeed(aniSpeed);
        }
    }

    public void upGrade()
    {
        if (!engine.isUnlock())
        {
            return;
        }
        int lv = engine.getInfo().lv;
        int idealCreamNum = 0;
        // Levels below 10, 20 and 30 give 1, 2 and 3 slots, higher levels 4; the missing count is
        // clamped at 0, so slots are never removed.
        if (lv < 10)
        {
            idealCreamNum = 1;
        }
        else if (lv < 20)
        {
            idealCreamNum = 2;
        }
        else if (lv < 30)
        {
            idealCreamNum = 3;
        }
        else
        {
            idealCreamNum = 4;
        }
        waitingNewCreamPos = idealCreamNum - creamAniLst.Count;
        waitingNewCreamPos = waitingNewCreamPos < 0 ? 0 : waitingNewCreamPos;

        if (creamState == CreamState.wait && waitingNewCreamPos > 0)
        {
            for (int i = 0; i < waitingNewCreamPos; i++)
            {
                createNewCreamPos();
            }
            changePenzui = true;
            setPenzui();
            waitingNewCreamPos = 0;
        }
    }

    /// <summary>
    /// Places nozzles by slot index, so penzuilst needs at least as many entries as there are
    /// slots.
    /// </summary>
    void setPenzui()
    {
        for (int i = 0; i < creamAniLst.Count; i++)
        {
            penzuilst[i].gameObject.SetActive(true);
            penzuilst[i].position = new Vector3(creamAniLst[i].transform.position.x, penzuilst[i].position.y, penzuilst[i].position.z);
        }
        changePenzui = false;
    }

    public override void play()
    {
        isRun = true;
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine("checkAni");
        }
    }

    void moveOut()
    {
        creamState = CreamState.moveOut;
        bottomTr.DOMoveX(bottomTROriX-4.5f, bottomSpeed).OnComplete(() => {
            //出售
            engine.sellItem(1);
            foreach (var item in creamAniLst)
            {
                item.play(ani_daiji);
            }
            //新出现
            if (waitingNewCreamPos > 0)
            {
                for (int i = 0; i < waitingNewCreamPos; i++)
                {
                    createNewCreamPos();
                }
                waitingNewCreamPos = 0;
                changePenzui = true;
            }
            moveIn();
        });
    }

    void moveIn()
    {
        creamState = CreamState.moveIn;
        bottomTr.DOMoveX(bottomTROriX, bottomSpeed).OnComplete(() => {
            creamState = CreamState.wait;
            // Tries the next cream at once; nozzles move only now, because they copy the slots'
            // world x and the bottom is back at its start.
            createIce();
            if (changePenzui)
            {
                setPenzui();
            }
        });
    }
    System.Collections.IEnumerator checkAni()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            createIce();
        }
    }

    //允许制作新的冰淇淋
    public bool createIce()
    {
        // Each start uses one unit of material and needs the wait state, so a new cycle cannot
        // start while one is running.
        if(materialNum > 0 && creamState == CreamState.wait)
        {
            materialNum--;
            creamState = CreamState.working;
            foreach (var item in creamAniLst)
            {
                item.play(ani_create, aniSpeed);
            }
            penzuiAni.play(ani_penzui, aniSpeed);
            return true;
        }
            return false;
    }
}
