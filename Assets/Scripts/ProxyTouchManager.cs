/*
 * A lazily made singleton turns Input.touches into ProxyTouch values, mapping each phase, and when
 * there are no touches it adds the left mouse button as finger 0. The mouse's last position and
 * time persist between calls, so deltas run from the previous call; a second call in the same
 * frame sees no mouse movement.
 */
using System.Collections.Generic;
using UnityEngine;

//Gathers this frame's touches: the device's, or without them the left mouse button as finger 0 (a device also reports its touches as the mouse).
[System.Serializable]
public class ProxyTouchManager
{
    private static ProxyTouchManager defaultManager;
    /// <summary>
    /// Reset on press and after each emitted mouse touch.
    /// </summary>
    private Vector2 lastMousePosition;
    private float lastMouseTime;

    public static ProxyTouchManager DefaultManager()
    {
        if (defaultManager == null)
        {
            defaultManager = new ProxyTouchManager();
        }
        return defaultManager;
    }

    public virtual ProxyTouch[] touches()
    {
        List<ProxyTouch> list = new List<ProxyTouch>();
        foreach (Touch touch in Input.touches)
        {
            ProxyTouch pt = new ProxyTouch();
            pt.fingerId = touch.fingerId;
            pt.position = touch.position;
            pt.deltaPosition = touch.deltaPosition;
            pt.deltaTime = touch.deltaTime;
            pt.tapCount = touch.tapCount;
            pt.phase = getPhase(touch.phase);
            list.Add(pt);
        }
        Vector2 mousePosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        ProxyTouchPhase mousePhase = ProxyTouchPhase.Null;
        if (Input.GetMouseButtonDown(0))
        {
            mousePhase = ProxyTouchPhase.Began;
            lastMousePosition = mousePosition;
            lastMouseTime = Time.time;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            mousePhase = ProxyTouchPhase.Ended;
        }
        else if (Input.GetMouseButton(0))
        {
            // A button held and unmoved since the last record counts as Stationary.
            mousePhase = (mousePosition == lastMousePosition) ? ProxyTouchPhase.Stationary : ProxyTouchPhase.Moved;
        }
        // Real touches win; the mouse is ignored whenever any exist.
        if (mousePhase != ProxyTouchPhase.Null && list.Count == 0)
        {
            ProxyTouch pt = new ProxyTouch();
            pt.fingerId = 0;
            pt.position = mousePosition;
            // Pressed at (100, 50) at time 1.00 and held at (110, 50) at 1.02: the phase is Moved,
            // the delta (10, 0) and deltaTime 0.02. The press itself reports zero delta.
            pt.deltaPosition = mousePosition - lastMousePosition;
            pt.deltaTime = Time.time - lastMouseTime;
            pt.tapCount = 1;
            pt.phase = mousePhase;
            list.Add(pt);
            lastMousePosition = mousePosition;
            lastMouseTime = Time.time;
        }
        return list.ToArray();
    }

    public virtual ProxyTouchPhase getPhase(TouchPhase phase)
    {
        switch (phase)
        {
            case TouchPhase.Began: return ProxyTouchPhase.Began;
            case TouchPhase.Moved: return ProxyTouchPhase.Moved;
            case TouchPhase.Stationary: return ProxyTouchPhase.Stationary;
            case TouchPhase.Ended: return ProxyTouchPhase.Ended;
            case TouchPhase.Canceled: return ProxyTouchPhase.Canceled;
        }
        // Unknown phases become Null.
        return ProxyTouchPhase.Null;
    }
}
