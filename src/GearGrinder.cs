/*
 * Pair of counter-rotating gears. Each Mechanism that collides with it becomes an output item on
 * the out belt, and that mechanism is then taken off the in belt and returned to the pool. Calls
 * to accelerateSpeed and setOriVelocity are ignored.
 */
using UnityEngine;

public class GearGrinder : Mechanism {
    float angular;
    public float radius = 0.74f;
    Transform gearLelf;
    Transform gearRight;
    Transform speedSp;
    void Awake()
    {
        gearLelf = transform.Find("GearLeft");
        gearRight = transform.Find("GearRight");
    }

    void Start()
    {
        getEngine();
    }

    public override void Drive()
    {
        angular = velocity / radius * Mathf.Rad2Deg;
        gearLelf.Rotate(Vector3.forward, angular * Time.deltaTime, Space.Self);
        gearRight.Rotate(Vector3.forward, -angular * Time.deltaTime, Space.Self);
    }

    void OnCollisionEnter2D(Collision2D collisionInfo)
    {
        Mechanism mechanism = collisionInfo.transform.GetComponent<Mechanism>();
        // The output appears 1.1 units above the grinder; its type comes from the colliding
        // object, which must carry a Mechanism.
        engine.createOutItemToBeltOut(new Vector2(transform.position.x, transform.position.y + 1.1f),3, mechanism.itemType);

        mechanism.stop();
        engine.beltIn.removeMechanism(mechanism);
        MyPool.getInst().addPoolItem(mechanism.prefabName,mechanism);
    }

    public override void changeState(int state)
    {
       
    }

    public override void accelerateSpeed(float num)
    {
    }

    public override void setOriVelocity(float v)
    {
    }
}
