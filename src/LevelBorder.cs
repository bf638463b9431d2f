/*
 * Draws a red 2×0.5×0.1 box at x 0 and y −1.2, at this object's z, in the editor.
 */
using UnityEngine;

public class LevelBorder : MonoBehaviour
{
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawCube(new Vector3(0, -1.2f, transform.position.z), new Vector3(2f, 0.5f, 0.1f));

    }
}
