/*
 * Buoyancy point. While below waterLevel, it pushes the parent's Rigidbody up at this position
 * with a force that grows with depth, so several points let a body tilt.
 */
using UnityEngine;

public class Floater : MonoBehaviour
{
    Rigidbody rb;

    public float waterLevel = 0;
    public float floatPower;

    void Start()
    {
        rb = transform.parent.GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        if(transform.position.y < waterLevel)
        {
            // The force opposes gravity, scaled by depth times floatPower. It is zero at the
            // surface.
            Vector3 up = -Physics.gravity * (waterLevel - transform.position.y) * floatPower;
            rb.AddForceAtPosition(up, transform.position);
        }
    }
}
