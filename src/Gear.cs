/*
 * Gear piece that spins at the belt speed and shows its Gear_speed child only in state 1.
 */
using UnityEngine;

public class Gear : Mechanism {
    float angular;
    public float radius = 0.74f;

    Transform speedSp;
    void Awake()
    {
        speedSp = transform.Find("Gear_speed");
        speedSp.gameObject.SetActive(false);
    }
    public override void Drive()
    {
        // Turns linear speed into degrees per second: velocity 0.74 on radius 0.74 is 1 rad/s,
        // about 57.3 degrees.
        angular = velocity / radius * Mathf.Rad2Deg;
        transform.Rotate(Vector3.forward, angular * Time.deltaTime, Space.Self);
    }
    public override void changeState(int state)
    {
        if (state == 1)
        {
            speedSp.gameObject.SetActive(true);
        }
        else
        {
            speedSp.gameObject.SetActive(false);
        }
    }
}
