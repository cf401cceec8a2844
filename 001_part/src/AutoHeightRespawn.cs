using UnityEngine;

public class AutoHeightRespawn : MonoBehaviour
{
    /// <summary>
    /// Runs when the component is reset in the editor; drops the object to 0.3 above ground found
    /// within 5 units below, otherwise leaves it.
    /// </summary>
    void Reset()
    {
        RayCollision ray = Dynamics.CastRay(transform.position, -Vector3.up, 5f);
        // If there was a collision set position
        if(ray)
            transform.position = ray.position + Vector3.up * .3f;
    }
}
