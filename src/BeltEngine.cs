/*
 * Runs one belt line: play starts the material machine, ice cream and item mechanisms, and from
 * then on Update drives every entry in mechanisms plus the gear grinder each frame. updateVelocity
 * pushes one velocity value to the item mechanisms, mechanisms, ice cream and gear grinder, and
 * accelerateSpeed shifts that value away from a remembered base and later eases it back.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BeltEngine : MonoBehaviour
{
    public List<Mechanism> mechanisms;
    public MaterialMachine materialMachine;
    [HideInInspector]
    public List<Mechanism> itemMachines;
    public IceCream iceCream;
    public GearGrinder gearGrinder;
    private int mechanismLen;
    private int itemMechanismLen;
    /// <summary>
    /// False until play is called; Update does nothing until then.
    /// </summary>
    private bool isRun;
    private float oriVelocity = 0;
    private Tweener accelerateTweener;
    private bool isAccelerate;

    public float velocity = -0.5f;

    private void Start()
    {
    }

    public void play()
    {
        isRun = true;
        if (materialMachine)
        {
            materialMachine.play();
        }

        if (iceCream)
        {
            iceCream.play();
        }

        itemMechanismLen = itemMachines.Count;
        for (var i = itemMechanismLen - 1; i >= 0; i--)
        {
            itemMachines[i].play();
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (!isRun)
        {
            return;
        }

        mechanismLen = mechanisms.Count;
        for (var i = mechanismLen - 1; i >= 0; i--)
        {
            mechanisms[i].Drive();
        }

        if (gearGrinder != null)
        {
            gearGrinder.Drive();
        }
    }

    public void updateVelocity(float v)
    {
        velocity = v;
        itemMechanismLen = itemMachines.Count;
        for (var i = itemMechanismLen - 1; i >= 0; i--)
        {
            itemMachines[i].setVelocity(velocity);
        }

        mechanismLen = mechanisms.Count;
        for (var i = mechanismLen - 1; i >= 0; i--)
        {
            mechanisms[i].setVelocity(velocity);
        }

        if (iceCream != null)
        {
            iceCream.setVelocity(velocity);
        }

        if (gearGrinder != null)
        {
            gearGrinder.setVelocity(velocity);
        }
    }

    /// <summary>
    /// Only mechanisms and the gear grinder get the state; item mechanisms and the ice cream keep
    /// theirs.
    /// </summary>
    public void changeState(int state)
    {
        mechanismLen = mechanisms.Count;
        for (var i = mechanismLen - 1; i >= 0; i--)
        {
            mechanisms[i].changeState(state);
        }

        if (gearGrinder != null)
        {
            gearGrinder.changeState(state);
        }
    }

    public void updateMaterialSpeed(int speed)
    {
        materialMachine.createCountMinute = speed;
    }

    public void addItemMechanism(Mechanism mc)
    {
        itemMachines.Add(mc);
    }

    /// <summary>
    /// The new item receives v through powVelocity as a starting push; it gets the engine's
    /// velocity only on the next updateVelocity.
    /// </summary>
    public void addItemMechanism(Mechanism mc, float v)
    {
        mc.powVelocity(v);
        itemMachines.Add(mc);
    }

    public void removeMechanism(Mechanism mc)
    {
        if (itemMachines.Remove(mc))
        {
        }
    }

    /// <summary>
    /// Acceleration keeps oriVelocity from the first call of a run and subtracts deltaX from it,
    /// not from the current speed: with velocity -0.5 and deltaX 1 the result is -1.5, and a second
    /// call with deltaX 2 gives -2.5, not -3.5.
    /// </summary>
    public void accelerateSpeed(bool accelerate, float deltaX)
    {
        if (accelerate)
        {
            if (accelerateTweener != null)
            {
                // Killing with completion runs the previous ease-back's OnComplete, which briefly
                // restores oriVelocity before the new value is applied.
                accelerateTweener.Kill(true);
            }

            if (!isAccelerate)
            {
                isAccelerate = true;
                oriVelocity = velocity;
            }

            velocity = oriVelocity - deltaX;
            updateVelocity(velocity);
        }
        else
        {
            isAccelerate = false;
            var curVelocity = velocity;
            // Eases a local copy from the current speed to oriVelocity over one second, pushing
            // each step through updateVelocity; OnComplete sets oriVelocity exactly at the end.
            accelerateTweener = DOTween.To(() => { return curVelocity; }, (x) => { curVelocity = x; }, oriVelocity, 1)
                .OnUpdate(() => updateVelocity(curVelocity)).OnComplete(() => { updateVelocity(oriVelocity); });
            // The field jumps to the base now, though each tween update overwrites it with the
            // eased value until the tween completes.
            velocity = oriVelocity;
            // Called without a check, so materialMachine must be assigned whenever acceleration
            // ends.
            materialMachine.createItem();
        }
    }

    /// <summary>
    /// Outside an acceleration the next accelerateSpeed call overwrites this with the current
    /// velocity, so the value matters only while acceleration is on.
    /// </summary>
    public void setOriVelocity(float v)
    {
        oriVelocity = v;
    }
}
