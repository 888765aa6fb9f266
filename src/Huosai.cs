/*
 * Mechanism whose changeState restarts an Animator state from its beginning: state 1 plays
 * huosai_1, any other huosai.
 */
using UnityEngine;

public class Huosai : Mechanism {
    Animator ani;
    void Awake()
    {
        ani = GetComponent<Animator>();
    }
    public override void changeState(int state)
    {
        if (state==1)
        {
            ani.Play("huosai_1", 0, 0);
        }
        else
        {
            ani.Play("huosai", 0, 0);
        }
    }
}
