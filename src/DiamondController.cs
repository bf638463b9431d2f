/*
 * Reveals a collectible diamond once its z passes the showTrigger's z, switching the animator,
 * mesh and shadow through visibilityChanged. isEaten keeps a taken diamond hidden, and Reset and
 * Recycle prepare it for reuse.
 */
using UnityEngine;

public class DiamondController : GameElement
{

    Animator animator;
    public GameObject diamondOutline;
    public GameObject diamondShadow;
    [System.NonSerialized]
    public bool isEaten;

    void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();

        visibilityChanged += (bool isVisible) =>
        {
            animator.SetBool("isVisible", isVisible);
            GetComponent<MeshRenderer>().enabled = isVisible;

            diamondShadow.SetActive(isVisible);
        };

    }

    // Update is called once per frame
    void Update()
    {
        // The reveal happens once, and never for an eaten diamond until Reset clears isEaten.
        if (!visible && !isEaten)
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
        isEaten = false;
        diamondOutline.SetActive(false);
        // The shadow and mesh are set after visible, so these enabled states are the ones left in
        // place.
        diamondShadow.SetActive(true);
        GetComponent<MeshRenderer>().enabled = true;
      
    }

    public void Recycle()
    {
        this.gameObject.Recycle();
    }
}
