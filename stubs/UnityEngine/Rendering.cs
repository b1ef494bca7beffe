// Stand-in for Unity's engine (UnityEngine): Camera, renderers, Mesh, Material, textures, GUI, Screen and QualitySettings. Renders nothing. Not Unity's code; written from the game's callers.
using System;

namespace UnityEngine
{
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

    public static class Screen
    {
        public static int width = 1024, height = 768;
        public static bool showCursor = true;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
    }

    public static class QualitySettings
    {
        public static QualityLevel currentLevel = QualityLevel.Good;
        public static int antiAliasing;
    }

    // A perspective camera at its transform, looking along the transform's +z; fieldOfView is vertical.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                foreach (var c in Engine.comps)
                {
                    var cam = c as Camera;
                    if (cam != null && cam.on && cam.go.inScene && cam.go.activeSelf && cam.go.tag == "MainCamera") return cam;
                }
                return null;
            }
        }

        float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float h = TanHalf;
            var local = new Vector3((2 * position.x / Screen.width - 1) * h * Aspect, (2 * position.y / Screen.height - 1) * h, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = TanHalf;
            return new Vector3((p.x / (p.z * h * Aspect) + 1) / 2, (p.y / (p.z * h) + 1) / 2, p.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;

        public bool isVisible { get { return enabled && go.activeSelf && go.inScene; } }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        Mesh shared;
        bool own;

        // The filter's own mesh: made on first use, or copied from a mesh it shares with the object it was cloned from.
        public Mesh mesh
        {
            get
            {
                if (shared == null || !own) { shared = shared == null ? new Mesh() : shared.Copy(); own = true; }
                return shared;
            }
            set { shared = value; own = true; }
        }

        internal override void Cloned() { own = false; }
    }

    // The arrays are copied in and out, as in Unity.
    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        int[] tris = new int[0];
        Vector2[] uvs = new Vector2[0];

        public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
        public int[] triangles { get { return (int[])tris.Clone(); } set { tris = (int[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }

        public void RecalculateBounds() { }
        public void RecalculateNormals() { }

        internal Mesh Copy() { return new Mesh { name = name, verts = verts, tris = tris, uvs = uvs }; }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    // GUI y runs down from the top of the screen.
    public static class GUI
    {
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, Texture image) { }

        public static bool Button(Rect position, Texture image, string style)
        {
            // true on a release over the button when the press began on it too
            Vector3 m = Input.mousePosition, p = Input.pressedAt;
            return Input.GetMouseButtonUp(0) && position.Contains(m.x, Screen.height - m.y) && position.Contains(p.x, Screen.height - p.y);
        }
    }
}
