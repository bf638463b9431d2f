using UnityEngine;

public class TweenPosition : MonoBehaviour
{
    public float speed;

    private Vector3 targetPos;
    private bool isTweening;

    /// <summary>
    /// Setting it starts the tween; it stops on arrival or at StopTween.
    /// </summary>
    public Vector3 TargetPos
    {
        get { return targetPos; }
        set
        {
            targetPos = value;
            isTweening = true;
        }
    }

    public void StopTween()
    {
        isTweening = false;
    }

    void Update()
    {
        if (!isTweening) return;

        transform.position = Vector3.MoveTowards(transform.position, targetPos, speed * Time.deltaTime);
        if (transform.position.Equals(targetPos))
            isTweening = false;
    }
}
