using System;
using UnityEngine;

public class TriggerDetector3D : MonoBehaviour
{
    public event Action<Collider> TriggerEnterEvent;

    void OnTriggerEnter(Collider other)
    {
        if (TriggerEnterEvent != null)
            TriggerEnterEvent(other);
    }
}
