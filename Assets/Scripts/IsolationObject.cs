/*
 * Moves every renderer under an object onto a given layer and later puts each back. isolate saves
 * each renderer's GameObject layer in a table keyed by that GameObject. resetlayer restores those
 * layers, and destroy only drops the target reference.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class IsolationObject {
    public GameObject target;
    public int isolationLayer;
    public int formerLayerMask;
    public Hashtable formerLayers = new Hashtable();
    public virtual void isolate(GameObject _target, int _isolationLayer) {
        target = _target;
        isolationLayer = _isolationLayer;
        formerLayerMask = target.layer;
        Component[] rs = target.GetComponentsInChildren(typeof(Renderer), true);
        foreach (Renderer r in rs) {
            GameObject ago = r.gameObject;
            formerLayers[ago] = ago.layer;
            ago.layer = isolationLayer;
        }
    }
    public virtual void resetlayer() {
        if (target != null) {
            Component[] rs = target.GetComponentsInChildren(typeof(Renderer), true);
            foreach (Renderer r in rs) {
                GameObject ago = r.gameObject;
                // Renderers missing from the table, such as children added after isolate, get the
                // root object's former layer.
                ago.layer = formerLayers.ContainsKey(ago) ? (int)formerLayers[ago] : formerLayerMask;
            }
        }
    }
    public virtual void destroy() { target = null; }
}
