using PathologicalGames;
using UnityEngine;

public class BeltItemEvent : BeltItemBase
{
    void Start()
    {
    }

    /// <summary>
    /// Sets the rigidbody's velocity directly and leaves the velocity field and isStay untouched.
    /// </summary>
    public override void powVelocity(float v)
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(v, 0);
    }

    public override void startEvent()
    {
        if (eventType != gameEventType.none)
        {
            GameUIMgr.getInst().eventUI.showEventBar(eventType);
        }
    }

    /// <summary>
    /// The event bar is shown only for types other than none, and then the item returns to the belt
    /// pool.
    /// </summary>
    public override void sell()
    {
        startEvent();
        BeltScroll.getInst().beltPool.Despawn(transform);
    }
}
