/*
 * Reveals a portal once its z passes the showTrigger's z, turning on its model and shadow and
 * setting the animator's isVisible flag. DeactivatePortal hides it and disables scoring, and Reset
 * restores the hidden, scorable start state.
 */
using UnityEngine;

public class PortalController : GameElement
{
    Animator animator;
    public Collider scoreCollider;

    public MeshRenderer portalModel;
    public SpriteRenderer portalShadow;

    bool isDeactivated;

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
        // isDeactivated keeps a used portal from reappearing until Reset clears it.
        if (!visible && !isDeactivated)
        {
            if (transform.position.z < showTrigger.transform.position.z)
            {
                visible = true;

                portalModel.enabled = true;
                portalShadow.enabled = true;
                
            }
        }
    }

    public void DeactivatePortal()
    {
        isDeactivated = true;
        visible = false;
        scoreCollider.enabled = false;

    }

    /// <summary>
    /// The model and shadow start disabled here; only the reveal in Update turns them back on.
    /// </summary>
    public override void Reset()
    {
        visible = false;
        portalModel.enabled = false;
        portalShadow.enabled = false;
        isDeactivated = false;
        scoreCollider.enabled = true;

    }
}
