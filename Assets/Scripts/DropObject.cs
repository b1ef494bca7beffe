/*
 * A behaviour with no fields or logic of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class DropObject : MonoBehaviour
{
   
    public DropObject()
    {
         
    }

    public virtual void Main() { } 
}
