using UnityEngine;

public class InputManager : Singleton<InputManager>
{
    /// <summary>
    /// Horizontal pixels the held touch or mouse moved since the last frame; 0 when nothing is held.
    /// </summary>
    [HideInInspector] public float DeltaTouchX;

    bool wasHeld;
    Vector3 lastTouchPosition;

    void Update()
    {
        bool isHeld = Input.GetMouseButton(0);
        DeltaTouchX = isHeld && wasHeld ? Input.mousePosition.x - lastTouchPosition.x : 0;
        wasHeld = isHeld;
        lastTouchPosition = Input.mousePosition;
    }
}
