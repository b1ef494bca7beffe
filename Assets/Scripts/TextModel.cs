using UnityEngine;

//A MeshObject of letters from the shared font atlas: one grid cell for each character code.
[System.Serializable]
public class TextModel : MeshObject
{
    public float letterSize = 32;
    //letters that stand in half a cell
    public string narrowLetters = "1Iil!.,:;'|";

    public override void init()
    {
        base.init();
        // All TextModels share one QuadManager on _fontManager, made by whichever TextModel gets
        // there first.
        GameObject fontManager = GameObject.Find("_fontManager");
        if (fontManager == null)
        {
            fontManager = new GameObject("_fontManager");
            fontManager.AddComponent(typeof(QuadManager));
        }
        quadManager = fontManager.GetComponent(typeof(QuadManager)) as QuadManager;
    }

    //how far a letter moves to stand in the middle of its cell
    public virtual float getLetterShift(string letter)
    {
        // A quarter cell: 32/4 = 8 units before fontSize scales it.
        return narrowLetters.IndexOf(letter) > -1 ? letterSize / 4 : 0;
    }

    public virtual SpriteDefinition createLetterSprite(string letter, Vector3 position, float size)
    {
        // Codes outside the grid draw '?'; with gridSize 16, only codes 0 to 255 are drawn as
        // themselves.
        int id = letter[0] < quadManager.gridSize * quadManager.gridSize ? letter[0] : '?';
        return createShapeSprite(id, position, size, letterSize, letterSize);
    }
}
