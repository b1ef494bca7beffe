/*
 * Forwards hitByBall messages arriving on this object to an assigned navigation block, and ignores
 * them when none is set.
 */
using System;
using UnityEngine;

    [Serializable]
    public class CaptureBallHitNavigation : MonoBehaviour
    {
        public NavigationBlock proxyTarget;

        public virtual void hitByBall(ContactPoint contact){
            if(proxyTarget != null)
                proxyTarget.hitByBall(contact);
        }
    }
