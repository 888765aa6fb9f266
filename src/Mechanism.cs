/*
 * Base component for belt pieces. It holds the belt speed, the running flag and the owning Engine,
 * and offers virtual hooks that the gears and machines override. Drive uses velocity to move a
 * piece, while play, stop and pause only switch isRun.
 */
using UnityEngine;

[System.Serializable]
public class Mechanism : MonoBehaviour {
    public int itemType;//对应 商人
    public string prefabName;//材料对应机器名字
    public beltPosType postype;
    protected Rigidbody2D thisRigidbody2D;

    protected float velocity;//传送带速度
    protected float oriVelocity;
    protected Engine engine;

    protected bool isRun = false;//在跑步
    protected bool isStay = false;
    [HideInInspector]
    public int engineId;
    [HideInInspector]
    public int curCout;

    protected float accelerateNum = 1;

    public virtual void Drive()
    { 

    }

    public virtual void init(params object[] args)
    {

    }

    public virtual void stop()
    {
        isRun = false;
    }

    public virtual void pause()
    {
        isRun = false;
    }

    public virtual void play()
    {
        isRun = true;
    }

    public void getEngine()
    {
        // Requires the Engine on the grandparent transform; the engine id is copied at this
        // moment.
        engine = transform.parent.parent.GetComponent<Engine>();
        engineId = engine.id;
    }


    public virtual void setEngine(Engine eg)
    {
        engine = eg;
    }
    public virtual void accelerateSpeed(float num)
    {
    }

    public virtual void setOriVelocity(float v)
    {
    }
    public virtual void changeState(int state)
    {

    }
    public virtual void powVelocity(float v)
    {

    }

    public virtual void setVelocity(float v)
    {
        velocity = v;
    }

    public virtual float getVelocity()
    {
        return velocity;
    }

    public virtual void startEvent()
    {
    }

    public virtual void sell()
    {

    }


}
