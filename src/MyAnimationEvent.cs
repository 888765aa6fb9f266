/*
 * Adds at runtime an event to the clip named makeMachine_1 that calls addAutoEvent 0.05 seconds
 * in, which, like anifinishEvent, restarts the makeMachine_1daiji state from its start.
 */
using UnityEngine;

public class MyAnimationEvent : MonoBehaviour
{
    private Animator ani;
    
    void Awake()
    {
        ani = GetComponent<Animator>();
    }

    /// <summary>
    /// Each call appends one more event to the clip taken from the controller.
    /// </summary>
    public void addAniEvent()
    {
        AnimationClip[] clips = ani.runtimeAnimatorController.animationClips;
        for (int i = 0; i < clips.Length; i++)
        {
            if (string.Equals(clips[i].name, "makeMachine_1"))
            {
                AnimationEvent aniEvent = new AnimationEvent();
                aniEvent.functionName = "addAutoEvent";
                aniEvent.time = 0.05f;
                clips[i].AddEvent(aniEvent);
                break;
            }
        }
        ani.Rebind();
    }

    void anifinishEvent()
    {
        ani.Play("makeMachine_1daiji",0,0);
    }

    void addAutoEvent()
    {
        ani.Play("makeMachine_1daiji", 0, 0);
    }
}
