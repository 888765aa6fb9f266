/*
 * Mechanism that only spins at the belt speed, velocity over radius in degrees.
 */
using UnityEngine;

public class GearYing : Mechanism {
    float angular;
    public float radius = 0.74f;
    void Awake()
    {
    }
    public override void Drive()
    {
        angular = velocity / radius * Mathf.Rad2Deg;
        transform.Rotate(Vector3.forward, angular * Time.deltaTime, Space.Self);
    }
}
