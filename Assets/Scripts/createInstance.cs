/*
 * Spawns both prefabs at the world origin when the left mouse button goes down or the mouse is
 * released over this collider. It does so only when the first prefab is set.
 */
using UnityEngine;

[System.Serializable]
public class createInstance : MonoBehaviour {
    public GameObject pref;
    public GameObject pref2;

    public virtual void OnMouseUp() {
        if (pref != null) {
            Instantiate(pref, new Vector3(0, 0, 0), Quaternion.identity);
            Instantiate(pref2, new Vector3(0, 0, 0), Quaternion.identity);
        }
    }

    public virtual void Update() {
        if (Input.GetMouseButtonDown(0)) {
            // Because Update calls this directly, a press anywhere on screen spawns the prefabs,
            // not just a click on this object.
            OnMouseUp();
        }
    }
}
