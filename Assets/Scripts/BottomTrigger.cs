/*
 * The Update method is empty, so this component does nothing each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class BottomTrigger : MonoBehaviour
{
    public virtual void Update ()
    {
    
    }
}
