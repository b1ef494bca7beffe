using UnityEngine;

//The UVs of one atlas cell, in the vertex order of a MeshObject quad:
//bottom left, bottom right, top left, top right.
[System.Serializable]
public class UVQuad
{
    public Vector2[] uvs = new Vector2[4];

    //the rect is in texture pixels from the top left; UVs start at the bottom
    public virtual void updateQuadFromRect(Rect rect, float textureSize)
    {
        float left = rect.x / textureSize;
        float right = (rect.x + rect.width) / textureSize;
        // Rect (0,0,64,64) on a 512 texture gives left 0, right 0.125, top 1, bottom 0.875.
        float top = 1 - rect.y / textureSize;
        float bottom = 1 - (rect.y + rect.height) / textureSize;
        uvs[0] = new Vector2(left, bottom);
        uvs[1] = new Vector2(right, bottom);
        uvs[2] = new Vector2(left, top);
        uvs[3] = new Vector2(right, top);
    }
}
