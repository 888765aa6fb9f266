/*
 * Base behaviour for items riding the belts: setEngine resets the item and starts its checkOut
 * coroutine, and touching a collider on layer 8 copies that object's Mechanism velocity into the
 * item's rigidbody. While on a belt, checkOut re-applies that velocity every 0.12 seconds; once
 * the item is on beltTwo with x below 0, it is lifted, then removed from the engine's output belt,
 * sold and stopped. stop undoes setEngine's state so the item can be reused.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class BeltItemBase : Mechanism
{
    [HideInInspector]
    public gameEventType eventType;
    private Vector2 dir = Vector2.one;
    private float velocityOffsetXY = 2;

    void Awake()
    {
        thisRigidbody2D = GetComponent<Rigidbody2D>();
        dir = new Vector2(1, 0.45f).normalized;
    }

    public override void setEngine(Engine eg)
    {
        engine = eg;
        postype = beltPosType.beltOne;
        velocity = 0f;
        isStay = false;
        thisRigidbody2D.simulated = true;
        // isRun must be set before play, which starts nothing while it is false.
        isRun = true;
        play();
    }

    public override void pause()
    {
    }
    /// <summary>
    /// Disabling the object ends checkOut, so a reused item runs only the loop that its next play
    /// starts.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
    }
    public override void stop()
    {
        isRun = false;
        postype = beltPosType.beltOne;
        velocity = 0f;
        isStay = false;
        thisRigidbody2D.velocity = Vector2.zero;
        thisRigidbody2D.simulated = false;
        StopAllCoroutines();
    }

    public override void play()
    {
        if (!isRun)
        {
            return;
        }

        StartCoroutine(checkOut());
    }

    /// <summary>
    /// Belt two moves with velocity as given and every other position with the sign flipped:
    /// velocity -0.5 gives x speed 0.5 on belt one and -0.5 on belt two. A zero velocity is applied
    /// only when zeroMove is true, so it can stop the item.
    /// </summary>
    protected virtual void moveByVelocity(bool zeroMove = false)
    {
        if (velocity != 0 || zeroMove)
        {
            if (postype == beltPosType.beltTwo)
            {
                thisRigidbody2D.velocity = new Vector2(velocity, 0);
            }
            else
            {
                thisRigidbody2D.velocity = new Vector2(-1 * velocity, 0);
            }
        }
    }

    /// <summary>
    /// Passes zeroMove so a speed change, even to 0, reaches the body at once while the item is on
    /// a belt.
    /// </summary>
    public override void setVelocity(float v)
    {
        velocity = v;
        if (isStay)
        {
            moveByVelocity(true);
        }
    }

    public virtual IEnumerator checkStay()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
        }
    }

    public virtual IEnumerator checkOut()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.12f);
            if (isStay)
            {
                moveByVelocity();
            }

            if (postype == beltPosType.beltTwo)
            {
                if (transform.position.x < 0)
                {
                    // Switching to beltThree first keeps later ticks from starting the lift again
                    // while the tween runs, and disabling simulation stops physics from moving the
                    // item.
                    postype = beltPosType.beltThree;
                    thisRigidbody2D.simulated = false;
                    transform.DOMoveY(transform.position.y + 0.5f, 0.3f).OnComplete(() =>
                    {
                        // After the 0.3-second rise of 0.5 units, the item leaves the output
                        // belt's item list before being sold and stopped, and the ice cream's
                        // material count goes up by one.
                        engine.beltOut.removeMechanism(this);
                        sell();
                        stop();
                        engine.beltOut.iceCream.materialNum += 1;
                    });
                }
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collisionInfo)
    {
        if (collisionInfo.gameObject.layer == 8)
        {
            isStay = true;
            velocity = collisionInfo.transform.GetComponent<Mechanism>().getVelocity();
            moveByVelocity();
        }
    }

    private void OnCollisionExit2D(Collision2D collisionInfo)
    {
        if (collisionInfo.gameObject.layer == 8)
        {
            // Leaving the belt only stops re-applying velocity; the rigidbody's velocity is not
            // reset here.
            isStay = false;
        }
    }
}
