/*
 * Reset restores full opacity, moves the message sprite to the world origin, then recycles this
 * object.
 */
using UnityEngine;


public class TextMessageController : MonoBehaviour
{
    public SpriteRenderer message;
    public void Reset() {
        var c = message.color;
        c.a = 1;
        message.color = c;
        message.transform.position = Vector3.zero;

        gameObject.Recycle();
     }
}
