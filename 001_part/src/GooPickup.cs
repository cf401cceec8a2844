/*
 * A pickup type whose pickup handler does nothing when the pickup is collected.
 */
using UnityEngine;

public class GooPickup : PickupController
{
    public float m_Amount = 1.0f;

    protected override void DidPickup(GameManager manager)
    {
    }
}
