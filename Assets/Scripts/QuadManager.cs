using UnityEngine;

//Cuts a texture atlas into UV rects; the base atlas is a grid of square cells, numbered by rows.
[System.Serializable]
public class QuadManager : MonoBehaviour
{
    public int textureSize = 512;
    public int gridSize = 16;
    public UVQuad[] uvQuads;
    public bool madeRects;

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        // madeRects is serialized, so rects built ahead of time are not rebuilt.
        if (!madeRects)
        {
            MakeUVRects();
        }
    }

    public virtual void MakeUVRects()
    {
        // Integer division: 512 / 16 gives 32-pixel cells. A remainder is dropped before the value
        // becomes a float.
        float cell = textureSize / gridSize;
        uvQuads = new UVQuad[gridSize * gridSize];
        for (int i = 0; i < uvQuads.Length; i++)
        {
            uvQuads[i] = new UVQuad();
            // Quad i sits at column i % gridSize and row i / gridSize. With 16, quad 17 is column
            // 1, row 1, at (32, 32).
            uvQuads[i].updateQuadFromRect(new Rect((i % gridSize) * cell, (i / gridSize) * cell, cell, cell), textureSize);
        }
        madeRects = true;
    }

    public virtual void Main()
    {
    }
}
