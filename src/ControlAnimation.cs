/*
 * Wraps the Animator on the same object: play starts a named state on layer 0 from its beginning,
 * speed changes stand in for pause and resume, and an animation event calling anifinishEvent is
 * forwarded to the callback given to init, with argument 0.
 */
using UnityEngine;
using System;

public class ControlAnimation : MonoBehaviour
{
    private Animator ani;
    private AnimatorStateInfo aniStateInfo;
    private string aniName = string.Empty;
    private Action<int> callBack;

    void Awake()
    {
        ani = GetComponent<Animator>();
    }

    public void init(System.Action<int> bk)
    {
        this.callBack = bk;
    }

    public void play(string aniName)
    {
        // Both overloads remember the name, so OnEnable can replay it after the object is
        // re-enabled.
        this.aniName = aniName;
        ani.Play(aniName, 0, 0);
    }

    public void play(string aniName, float speed)
    {
        this.aniName = aniName;
        ani.speed = speed;
        ani.Play(aniName, 0, 0);
    }

    public void changeSpeed(float speed)
    {
        ani.speed = speed;
    }

    public void pause()
    {
        ani.speed = 0f;
    }

    public void resume()
    {
        ani.speed = 1;
    }

    public void rePlay()
    {
        ani.speed = 1f;
    }

    /// <summary>
    /// Jumps to the start of the named state and freezes it there; rePlay or resume then continue
    /// from that frame.
    /// </summary>
    public void stopFirstFrame(string name)
    {
        ani.Play(name, 0, 0);
        ani.speed = 0;
    }

    public bool isPlaying()
    {
        // True while layer 0's clip has not yet reached its end.
        return ani.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f;
    }

    public bool isPlaying(string name)
    {
        // Compares against the first clip currently playing on layer 0, so it tells which clip is
        // active, not whether it has finished.
        return ani.GetCurrentAnimatorClipInfo(0)[0].clip.name == name;
    }

    void OnEnable()
    {
        if (aniName != string.Empty)
        {
            ani.Play(aniName);
        }
    }

    void anifinishEvent()
    {
        // init must have supplied a callback before the clip's event fires.
        callBack.Invoke(0);
    }


}
