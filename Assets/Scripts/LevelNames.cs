using UnityEngine;

//The scene names of one world's levels, in order; the object is named after its world.
[System.Serializable]
public class LevelNames : MonoBehaviour
{
    public string[] levelNames;
    /// <summary>
    /// The scene that follows this world's last level.
    /// </summary>
    public string firstOfNext;
}
