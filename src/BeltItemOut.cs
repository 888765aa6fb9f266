/*
 * Output belt item that takes an initial horizontal push from powVelocity and, when sold, is
 * handed back to MyPool under its prefabName.
 */
using PathologicalGames;
using UnityEngine;

public class BeltItemOut : BeltItemBase
{
    void Start()
    {
    }

    public override void powVelocity(float v)
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(v, 0);
    }

    public override void sell()
    {
        MyPool.getInst().addPoolItem(prefabName, this);
    }
}
