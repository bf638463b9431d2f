using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// Sets position.x and keeps y and z.
    /// </summary>
    public static void SetX(this Transform transform, float x)
    {
        var position = transform.position;
        position.x = x;
        transform.position = position;
    }
}
