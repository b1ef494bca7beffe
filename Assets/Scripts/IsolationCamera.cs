/*
 * Shows chosen objects through a second camera by moving their renderers onto one layer. The
 * static helpers find or build a single shared "_IsolationCamera" object and add an
 * IsolationObject record per object to its bin. They then switch the camera on at the main
 * camera's position and rotation. ResetIsolation restores each record's layers, empties the bin,
 * and turns the camera and this object's child renderers off. Start must run before activation,
 * since it caches the main camera's transform and the layer number.
 */
using UnityEngine;

[System.Serializable]
public class IsolationCamera : MonoBehaviour {
    public Camera targetCamera;
    private Transform targetTransform;
    public Camera isolationCamera;
    private int layerMask;
    public HashArray isolationBin;
    public IsolationCamera() { this.isolationBin = new HashArray(); }

    public virtual void Start() {
        if (targetTransform != null) return; // started already by isoCamera()
        // This is the layer number handed to IsolationObject.isolate as the layer that isolated
        // renderers move to.
        layerMask = 12;
        if (targetCamera == null) {
            findMainCamera();
        }
        targetTransform = targetCamera.transform;
        isolationCamera.enabled = false;
        // Passing true includes inactive children, so every renderer under this object stays
        // hidden until activateCamera.
        Component[] rs = gameObject.GetComponentsInChildren(typeof(Renderer), true);
        foreach (Renderer r in rs) {
            r.enabled = false;
        }
    }

    public virtual void findMainCamera() {
        GameObject mcg = GameObject.Find("_MainCamera");
        if (mcg == null) mcg = GameObject.FindWithTag("MainCamera");
        if (mcg != null) targetCamera = mcg.GetComponent(typeof(Camera)) as Camera;
    }

    public virtual void activateCamera() {
        if (!isolationCamera.enabled) {
            // The pose is copied only when switching on, so the isolation camera does not follow
            // later moves of the main camera.
            isolationCamera.transform.position = targetTransform.position;
            isolationCamera.transform.rotation = targetTransform.rotation;
            isolationCamera.enabled = true;


            Component[] rs = gameObject.GetComponentsInChildren(typeof(Renderer), true);
            foreach (Renderer r in rs) {
                r.enabled = true;
            }
        }

    }

    public virtual void deActivateCamera() {
        if (isolationCamera.enabled) {

            isolationCamera.enabled = false;
            Component[] rs = gameObject.GetComponentsInChildren(typeof(Renderer), true);
            foreach (Renderer r in rs) {
                r.enabled = false;
            }
        }
    }

    public virtual void resetIsolation() {
        if (isolationBin.length > 0) {
            int l = isolationBin.length;
            // Each pass takes index 0 and then removes it, so the loop runs over the starting
            // count while the list shrinks. With three records, it resets and drops the first
            // entry three times.
            for (int i = 0; i < l; i++) {
                IsolationObject io = isolationBin.Get(0) as IsolationObject;
                io.resetlayer();
                io.destroy();
                isolationBin.RemoveAt(0);
            }
            isolationBin.Clear();
        }
    }

    public virtual void isolateObject(GameObject go) {
        // A new record is made on every call. Isolating one object twice stores two records, and
        // the second saves the already-moved layer as the former one.
        IsolationObject io = new IsolationObject();
        io.isolate(go, layerMask);
        isolationBin.Add(io);
    }

    public static void ActivateIsolation() {
        IsolationCamera isoc = isoCamera();
        isoc.activateCamera();
    }

    public static void IsolateGameObject(GameObject go) {
        IsolationCamera isoc = isoCamera();
        isoc.isolateObject(go);
        isoc.activateCamera();
    }

    public static void IsolateGroup(GameObject[] goList) {
        IsolationCamera isoc = isoCamera();
        foreach (GameObject ago in goList) {
            // Null entries in the array are skipped.
            if (ago != null) isoc.isolateObject(ago);
        }
        isoc.activateCamera();
    }

    public static void ResetIsolation() {
        IsolationCamera isoc = isoCamera();
        isoc.resetIsolation();
        isoc.deActivateCamera();
    }

    public static IsolationCamera isoCamera() {
        // Lookup is by name, so all callers share one object. A freshly built one gets a Camera
        // and is started at once, so targetTransform and the layer are set before activateCamera
        // runs.
        GameObject isoCamG = GameObject.Find("_IsolationCamera");
        if (isoCamG == null) {
            isoCamG = new GameObject("_IsolationCamera");
            IsolationCamera created = isoCamG.AddComponent(typeof(IsolationCamera)) as IsolationCamera;
            created.isolationCamera = isoCamG.AddComponent(typeof(Camera)) as Camera;
            created.Start();
        }
        IsolationCamera isoc = isoCamG.GetComponent(typeof(IsolationCamera)) as IsolationCamera;
        if (isoc == null) isoc = isoCamG.AddComponent(typeof(IsolationCamera)) as IsolationCamera;
        return isoc;
    }
}
