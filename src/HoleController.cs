/*
 * Reveals a hole once its z passes the showTrigger's z by setting the animator's isVisible flag.
 * In Awake it shrinks its box collider so that the hit area is smaller than the visible hole.
 */
using UnityEngine;

public class HoleController : GameElement
{

    Animator animator;
    System.Action setColliderSize;
    BoxCollider col;
    void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();
        col = GetComponent<BoxCollider>();

        visibilityChanged += (bool isVisible) =>
        {
            animator.SetBool("isVisible", isVisible);
        };

        setColliderSize = () =>
        {
            
            float scaleX = transform.localScale.x;
            float scaleZ = transform.localScale.y;
            // Collider size is in local units, so (scale − margin) / scale trims a fixed world
            // margin; for example, scale 2 gives 0.8 in x. The z size uses localScale.y.
            col.size = new Vector3((scaleX - 0.4f) / scaleX, col.size.y, (scaleZ - 0.2f) / scaleZ);
        };
        setColliderSize();
    }

    // Update is called once per frame
    void Update()
    {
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
