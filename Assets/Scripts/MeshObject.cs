/*
 * Builds one Mesh of textured quads from the letters array, taking each quad's UVs from the quad
 * manager's table by sprite id. init must run first to create the mesh. populateMesh then rebuilds
 * every quad and stamps each sprite's quadIndex, which updateSpriteID later uses to rewrite the
 * four UVs of that quad alone.
 */
using UnityEngine;

//A mesh of sprite quads, one for each of its letters, cut from its quad manager's atlas.
[System.Serializable]
public class MeshObject : MonoBehaviour
{
    public QuadManager quadManager;
    public SpriteDefinition[] letters;
    protected Mesh mesh;

    public virtual void init()
    {
        MeshFilter filter = GetComponent(typeof(MeshFilter)) as MeshFilter;
        if (filter == null)
        {
            filter = gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;
        }
        if (GetComponent(typeof(MeshRenderer)) == null)
        {
            gameObject.AddComponent(typeof(MeshRenderer));
        }
        mesh = new Mesh();
        filter.mesh = mesh;
    }

    public virtual void setMaterial(Material material)
    {
        renderer.material = material;
    }

    public virtual SpriteDefinition createShapeSprite(int id, Vector3 position, float scale, float width, float height)
    {
        SpriteDefinition sprite = new SpriteDefinition();
        sprite.id = id;
        sprite.position = position;
        sprite.scale = scale;
        sprite.width = width;
        sprite.height = height;
        return sprite;
    }

    public virtual void populateMesh()
    {
        // Builds the UV table on demand, in case the manager's Start has not run yet.
        if (!quadManager.madeRects)
        {
            quadManager.MakeUVRects();
        }
        Vector3[] vertices = new Vector3[letters.Length * 4];
        Vector2[] uv = new Vector2[letters.Length * 4];
        int[] triangles = new int[letters.Length * 6];
        for (int i = 0; i < letters.Length; i++)
        {
            SpriteDefinition sprite = letters[i];
            sprite.quadIndex = i;
            // Quads are centered on position: width 32 at scale 0.03 gives a half-width of 0.48.
            float halfWidth = sprite.width * sprite.scale / 2;
            float halfHeight = sprite.height * sprite.scale / 2;
            int v = i * 4;
            vertices[v] = sprite.position + new Vector3(-halfWidth, -halfHeight, 0);
            vertices[v + 1] = sprite.position + new Vector3(halfWidth, -halfHeight, 0);
            vertices[v + 2] = sprite.position + new Vector3(-halfWidth, halfHeight, 0);
            vertices[v + 3] = sprite.position + new Vector3(halfWidth, halfHeight, 0);
            // sprite.id must index uvQuads, so it lies below gridSize squared.
            quadManager.uvQuads[sprite.id].uvs.CopyTo(uv, v);
            int t = i * 6;
            // Two triangles per quad over vertices v to v+3; for i = 1 they are 4, 6, 5 and 6, 7,
            // 5.
            triangles[t] = v;
            triangles[t + 1] = v + 2;
            triangles[t + 2] = v + 1;
            triangles[t + 3] = v + 2;
            triangles[t + 4] = v + 3;
            triangles[t + 5] = v + 1;
        }
        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = triangles;
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
    }

    public virtual void updateSpriteID(SpriteDefinition sprite)
    {
        // mesh.uv hands back a copy, so the edited array must be assigned back.
        Vector2[] uv = mesh.uv;
        // quadIndex comes from the last populateMesh.
        quadManager.uvQuads[sprite.id].uvs.CopyTo(uv, sprite.quadIndex * 4);
        mesh.uv = uv;
    }

    public virtual void Main()
    {
    }
}
