/*
 * Passes star collection to GameManager.PickedupStar when the star is picked up.
 */
using UnityEngine;

public class StarPickup : PickupController
{
	protected override void DidPickup(GameManager manager)
    {
        manager.PickedupStar();
    }
}
