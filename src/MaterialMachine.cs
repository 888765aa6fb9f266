/*
 * Material machine that, while its loop runs, puts an item on the engine's in belt every oneTime
 * seconds and plays its animation. When the engine takes no more items it shows an overflow icon
 * until the item count falls again.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 材料机制
/// </summary>
public class MaterialMachine : Mechanism {
    public Transform moreItemClone;//出现多出的图标
    int _createCountMinute = 60;//每分钟生产数量
    float oneTime = 0.2f;//多少时间生产一个
    Animator ani;
    int aniIndex;
    string aniName = "materialMachine";


    public int createCountMinute
    {
        get { return _createCountMinute; }
        set {
            _createCountMinute = value;
            // Derived interval: 60 per minute gives 1 second per item, 120 gives 0.5.
            oneTime = 60f / _createCountMinute;
        }
    }

    void Awake()
    {
        ani = transform.GetComponent<Animator>();
    }

    void Start()
    {
        oneTime = 60f / createCountMinute;
        getEngine();
    }

    public override void play()
    {
        isRun = true;
		if (gameObject.activeInHierarchy) {
				// Stopping first leaves a single createNew loop when play is called again.
				StopCoroutine ("createNew");
				StartCoroutine ("createNew");
		}
    }

    System.Collections.IEnumerator createNew()
    {
        while (true)
        {
            yield return new WaitForSeconds(oneTime);
            createItem();
        }
    }

	public void createItem()
    {
        if (engine.canCreateItem())
        {
			if (isRun) {
				engine.createInItemToBeltIn(transform.position + new Vector3(0, -0.25f, 0));
                ani.Play(aniName, 0, 0);
			}
			if (moreItemClone != null) {//清理多余材料
				// The overflow icon goes once the engine holds fewer than maxNumItem - 2 items,
				// fewer than 8 when the limit is 10.
				if (engine.getTotalItemNum () < (engine.maxNumItem - 2)) {
					Destroy (moreItemClone.gameObject);
				}
			}
        }
        else
        { //多余
            if (moreItemClone == null && engine.reachedMaxCount())//超过最大数
            {
                Transform tr = Resources.Load<Transform>("Prefabs/Animation/game_04");
                moreItemClone = Instantiate(tr);
                moreItemClone.SetParent(transform.parent, true);
                moreItemClone.GetComponent<Animator>().Play(0);
                moreItemClone.localPosition = new Vector3(1.22f, 0.07f, -10);
            }
        }
    }


    public void setAnimationIndex(int index)
    {
        aniIndex = index;
        aniName = index == 0 ? "materialMachine" : "materialMachine_red";
        // Index 1 also restarts the loop, so its wait begins anew.
        if(aniIndex == 1)
        {
            StopCoroutine("createNew");
            play();
        }
    }
}
