using UnityEngine;

//One quad of a MeshObject: its atlas cell, its place and size, and which quad of the mesh it is.
[System.Serializable]
public class SpriteDefinition
{
    /// <summary>
    /// The atlas cell; TextModel passes the character code here.
    /// </summary>
    public int id;
    public Vector3 position;
    public float scale;
    public float width;
    public float height;
    public int quadIndex;
}
