/*
 * Belt item whose checkOut loop only re-applies belt velocity every 0.1 seconds while on a belt,
 * without the base class's hand-off once x drops below 0.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class BeltItem : BeltItemBase
{
    void Start()
    {
    }

    public override IEnumerator checkOut()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (isStay)
            {
                moveByVelocity();
            }
        }
    }


}
