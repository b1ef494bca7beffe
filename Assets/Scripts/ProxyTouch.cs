using UnityEngine;

//Proxies the undelrying touch event on the device
[System.Serializable]
public class ProxyTouch {
    public Vector2 position;
    public ProxyTouchPhase phase;
    public Vector2 deltaPosition;
    public float deltaTime;
    public int tapCount;
    public int fingerId;

    //extra params for using custom tool input
    public Vector2 hitLoc;
    public float hitTime;
}
