/*
 * Base for scene objects whose visible flag raises visibilityChanged only on real changes; each
 * instance looks up the two trigger objects by name in Awake, and subclasses must supply Reset.
 */
using System;
using UnityEngine;

public abstract class GameElement : MonoBehaviour
{
    protected event Action<bool> visibilityChanged;

    private bool isVisible;
    protected GameObject showTrigger;
    protected GameObject clearTrigger;

    public bool visible
    {
        get { return isVisible; }
        set
        {
            if (isVisible != value)
            {
                isVisible = value;
                if (visibilityChanged != null)
                    visibilityChanged(value);
            }
        }
    }
    
    
    public void Awake()
    {
        // GameObject.Find returns null when no active object has this name, and every instance
        // repeats both searches.
        showTrigger = GameObject.Find("ShowTrigger");
        clearTrigger = GameObject.Find("ClearTrigger");
    }

    public abstract void Reset();
}
