// Stand-in for Unity's engine (UnityEngine): Transform (world placement and the hierarchy). Not Unity's code; written from the game's callers.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // Holds world values; moving, turning or scaling a transform carries its children along.
    public sealed class Transform : Component, IEnumerable
    {
        internal Vector3 pos;
        internal Quaternion rot = Quaternion.identity;
        internal Transform up;
        internal readonly List<Transform> kids = new List<Transform>();

        internal Vector3 scale = new Vector3(1, 1, 1);

        // As in the engine, children keep their local places in the parent's scaled space.
        public Vector3 localScale
        {
            get { return scale; }
            set
            {
                var below = new List<KeyValuePair<Transform, Vector3>>();
                Below(below);
                scale = value;
                foreach (var p in below) p.Key.localPosition = p.Value;
            }
        }

        public Vector3 position
        {
            get { return pos; }
            set { var d = value - pos; pos = value; foreach (var k in kids) k.Shift(d); }
        }

        public Quaternion rotation
        {
            get { return rot; }
            set { Turn(pos, value * Quaternion.Inverse(rot)); rot = value; }
        }

        public Vector3 localPosition
        {
            get { return up == null ? pos : Vector3.Scale(Inverse(up.lossyScale), Quaternion.Inverse(up.rot) * (pos - up.pos)); }
            set { position = up == null ? value : up.pos + up.rot * Vector3.Scale(up.lossyScale, value); }
        }

        public Quaternion localRotation
        {
            get { return up == null ? rot : Quaternion.Inverse(up.rot) * rot; }
            set { rotation = up == null ? value : up.rot * value; }
        }

        Vector3 lossyScale { get { return up == null ? scale : Vector3.Scale(up.lossyScale, scale); } }

        public Vector3 forward { get { return rot * new Vector3(0, 0, 1); } }
        public Vector3 right { get { return rot * new Vector3(1, 0, 0); } }
        public int childCount { get { return kids.Count; } }

        // Setting the parent keeps the world values; under a prefab the object leaves the scene with it.
        public Transform parent
        {
            get { return up; }
            set
            {
                Link(value);
                if (value != null) SetScene(go, value.go.inScene);
            }
        }

        public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }

        /// <summary>
        /// Applies only this transform's own scale here; Unity's TransformPoint also applies every
        /// parent's scale.
        /// </summary>
        public Vector3 TransformPoint(Vector3 position) { return pos + rot * Vector3.Scale(localScale, position); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            Turn(point, q);
            rot = q * rot;
        }

        public void LookAt(Transform target) { if (target) LookAt(target.pos, Vector3.up); }
        public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.pos, worldUp); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { rotation = Quaternion.LookRotation(worldPosition - pos, worldUp); }

        internal void Link(Transform value)
        {
            if (up == value) return;
            if (up != null) up.kids.Remove(this);
            up = value;
            if (value != null) value.kids.Add(this);
        }

        // Every transform below this one with its local position, parents before their children.
        void Below(List<KeyValuePair<Transform, Vector3>> below)
        {
            foreach (var k in kids) { below.Add(new KeyValuePair<Transform, Vector3>(k, k.localPosition)); k.Below(below); }
        }

        static Vector3 Inverse(Vector3 s) { return new Vector3(1 / s.x, 1 / s.y, 1 / s.z); }

        void Shift(Vector3 d)
        {
            pos += d;
            foreach (var k in kids) k.Shift(d);
        }

        // Turns this transform's position (and its children's whole placement) by q around point.
        void Turn(Vector3 point, Quaternion q)
        {
            pos = point + q * (pos - point);
            foreach (var k in kids) { k.Turn(point, q); k.rot = q * k.rot; }
        }

        static void SetScene(GameObject g, bool inScene)
        {
            g.inScene = inScene;
            foreach (var k in g.transform.kids) SetScene(k.go, inScene);
        }
    }
}
