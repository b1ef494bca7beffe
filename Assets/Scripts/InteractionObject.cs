using UnityEngine;

//One touch on one target: the ray cast manager hands it the touch's phases.
[System.Serializable]
public class InteractionObject : MonoBehaviour
{
    /// <summary>
    /// Always holds the latest event passed in; subclasses override these to react to each phase.
    /// </summary>
    public ProxyTouch evt;
    public GameObject target;

    public virtual void beginTouch(ProxyTouch _evt) { evt = _evt; }
    public virtual void moveTouch(ProxyTouch _evt) { evt = _evt; }
    public virtual void stationaryTouch(ProxyTouch _evt) { evt = _evt; }
    public virtual void lostTouch(ProxyTouch _evt) { evt = _evt; }
    public virtual void endTouch(ProxyTouch _evt) { evt = _evt; }
    public virtual void cancelTouch(ProxyTouch _evt) { evt = _evt; }
    /// <summary>
    /// Empty hook for subclasses.
    /// </summary>
    public virtual void clearUpTouch() { }
}
