/*
 * Gift belt item: powVelocity sets the rigidbody's horizontal velocity directly, and sell just
 * returns the item to the BeltScroll belt pool.
 */
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class BeltItemGift : BeltItemBase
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
        BeltScroll.getInst().beltPool.Despawn(transform);
    }
}
