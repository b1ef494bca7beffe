/*
 * Forwards ball hits on this object's collider to an assigned block, and ignores them when none is
 * set.
 */
using System;
using UnityEngine;

	[Serializable]
    public class CaptureBallHit : MonoBehaviour
    {
        public BlockBase proxyTarget;

        public virtual void hitByBall(ContactPoint contact){
            if(proxyTarget != null)
                proxyTarget.hitByBall(contact);
        }
    }
