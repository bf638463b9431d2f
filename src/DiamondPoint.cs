/*
 * Draws a red sphere of radius 0.1 at this transform in the editor to mark the point.
 */
using UnityEngine;

public class DiamondPoint : MonoBehaviour
{
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, .1f);
    }
}
