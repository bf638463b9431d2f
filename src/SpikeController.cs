/*
 * Reveals a spike once its z passes the showTrigger's z, setting the animator's isVisible flag
 * through visibilityChanged; Reset hides it again.
 */
using UnityEngine;

public class SpikeController : GameElement
{
    Animator animator;
    void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();

        visibilityChanged += (bool isVisible) =>
        {
            animator.SetBool("isVisible", isVisible);
        };
    }

    // Update is called once per frame
    void Update()
    {
        // Checked only while hidden, so the spike is revealed once per Reset.
        if (!visible)
        {
            if (transform.position.z < showTrigger.transform.position.z)
            {
                visible = true;
            }
        }
    }

    public override void Reset()
    {
        visible = false;
    }
}
