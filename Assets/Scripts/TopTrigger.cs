/*
 * On touching a body whose object is named "ball", posts "OnGameOver" through NotificationCenter
 * with this object as sender.
 */
using System;
using UnityEngine;

[Serializable]
public class TopTrigger : MonoBehaviour
{
    
    public virtual void OnCollisionEnter(Collision collision)
    {
        if(collision.rigidbody.gameObject.name == "ball")
            {
                NotificationCenter.DefaultCenter().PostNotification(gameObject, "OnGameOver");
            }
    }
}
