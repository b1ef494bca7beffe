/*
 * Passes each touch phase on to the target as the matching message ("onBeginTouch", "onMoveTouch"
 * and so on), with this object as the argument. It first stores the newest touch in evt so the
 * receiver can read it through the argument. With DontRequireReceiver, a target lacking the method
 * just ignores the message.
 */
using UnityEngine;

//The object will consume the event and report it back to the button for processing.
[System.Serializable]
public class SwipeObject : InteractionObject {
    public override void beginTouch(ProxyTouch _evt) {
        evt = _evt;
        target.SendMessage("onBeginTouch", this, SendMessageOptions.DontRequireReceiver);
    }
    public override void lostTouch(ProxyTouch _evt) {
        evt = _evt;
        target.SendMessage("onLostTouch", this, SendMessageOptions.DontRequireReceiver);
    }
    public override void moveTouch(ProxyTouch _evt) {
        evt = _evt;
        target.SendMessage("onMoveTouch", this, SendMessageOptions.DontRequireReceiver);
    }
    public override void stationaryTouch(ProxyTouch _evt) {
        evt = _evt;
        target.SendMessage("onStationaryTouch", this, SendMessageOptions.DontRequireReceiver);
    }
    public override void endTouch(ProxyTouch _evt) {
        evt = _evt;
        target.SendMessage("onEndTouch", this, SendMessageOptions.DontRequireReceiver);
    }
    public override void cancelTouch(ProxyTouch _evt) {
        evt = _evt;
        target.SendMessage("onCancelTouch", this, SendMessageOptions.DontRequireReceiver);
    }
    public override void clearUpTouch() {
        // Unlike the phase methods, this leaves evt unchanged, so a receiver sees the last stored
        // touch. InteractiveGameObject defines no onClearUpTouch.
        target.SendMessage("onClearUpTouch", this, SendMessageOptions.DontRequireReceiver);
    }
}
