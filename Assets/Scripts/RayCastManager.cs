/*
 * Per finger id, a touch that begins over a collider in layerMask gets a SwipeObject component
 * bound to that collider's object. Later phases of that finger go to it and are consumed, while
 * other touches come back in the returned array. A finger whose touch strays off the target is
 * marked lost and gets lostTouch once, and its moves are ignored after that. Ending or cancelling
 * the touch removes the SwipeObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Takes the touches that begin on a collider in its layers, from its camera, and hands their phases
//to a SwipeObject for that target; the other touches are passed on.
[System.Serializable]
public class RayCastManager : MonoBehaviour
{
    public int layerMask;
    /// <summary>
    /// Finger id to its live SwipeObject.
    /// </summary>
    private Hashtable swipes = new Hashtable();
    /// <summary>
    /// Finger ids whose touch has left its target since it began.
    /// </summary>
    private Hashtable lostSwipes = new Hashtable();

    public virtual ProxyTouch[] updateTouch(ProxyTouch[] touches)
    {
        List<ProxyTouch> rest = new List<ProxyTouch>();
        foreach (ProxyTouch touch in touches)
        {
            SwipeObject swipe = swipes[touch.fingerId] as SwipeObject;
            if (touch.phase == ProxyTouchPhase.Began)
            {
                // A new Began on a finger that still has a swipe cancels and drops the old one
                // first.
                if (swipe != null)
                {
                    swipe.cancelTouch(touch);
                    swipes.Remove(touch.fingerId);
                    Destroy(swipe);
                }
                GameObject target = touchTarget(touch);
                if (target != null)
                {
                    swipe = (SwipeObject)gameObject.AddComponent(typeof(SwipeObject));
                    swipe.target = target;
                    swipes[touch.fingerId] = swipe;
                    lostSwipes.Remove(touch.fingerId);
                    swipe.beginTouch(touch);
                    continue;
                }
            }
            else if (swipe != null)
            {
                switch (touch.phase)
                {
                    case ProxyTouchPhase.Moved:
                    case ProxyTouchPhase.Stationary:
                        if (lostSwipes.ContainsKey(touch.fingerId))
                        {
                            break;
                        }
                        // The ray is cast again each frame; any other hit, or none, counts as
                        // leaving.
                        if (touchTarget(touch) != swipe.target)
                        {
                            lostSwipes[touch.fingerId] = true;
                            swipe.lostTouch(touch);
                        }
                        else if (touch.phase == ProxyTouchPhase.Moved)
                        {
                            swipe.moveTouch(touch);
                        }
                        else
                        {
                            swipe.stationaryTouch(touch);
                        }
                        break;
                    case ProxyTouchPhase.Ended:
                    case ProxyTouchPhase.Canceled:
                        if (touch.phase == ProxyTouchPhase.Canceled)
                        {
                            swipe.cancelTouch(touch);
                        }
                        else if (!lostSwipes.ContainsKey(touch.fingerId) && touchTarget(touch) != swipe.target)
                        {
                            swipe.lostTouch(touch);
                        }
                        else
                        {
                            swipe.endTouch(touch);
                        }
                        swipes.Remove(touch.fingerId);
                        lostSwipes.Remove(touch.fingerId);
                        Destroy(swipe);
                        break;
                }
                // Touches of a tracked finger, even with a Null phase, never reach the returned
                // array.
                continue;
            }
            rest.Add(touch);
        }
        return rest.ToArray();
    }

    public virtual GameObject touchTarget(ProxyTouch touch)
    {
        // Uses a camera on this object if there is one, and the main camera otherwise.
        Camera rayCamera = camera != null ? camera : Camera.main;
        if (rayCamera == null)
        {
            return null;
        }
        Ray ray = rayCamera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0));
        RaycastHit hit;
        // layerMask is a bit mask: 256 hits only layer 8, and 0 hits nothing.
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
        {
            return hit.collider.gameObject;
        }
        return null;
    }
}
