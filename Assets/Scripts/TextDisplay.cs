/*
 * Each call replaces the model's letters with one sprite per character, laid out at a fixed
 * advance and anchored by align, then rebuilds the mesh.
 */
using UnityEngine;

//Draws a line of text as letters on its TextModel and keeps the text it drew.
[System.Serializable]
public class TextDisplay : MonoBehaviour
{
    public Material material;
    public float fontSize = 0.03f;
    public TextChunkAlign align = TextChunkAlign.CENTER;
    public string text = string.Empty;
    private TextModel textModel;

    public virtual void DrawText(string str)
    {
        text = str;
        if (textModel == null)
        {
            // The model is created once, on the first call.
            textModel = gameObject.AddComponent(typeof(TextModel)) as TextModel;
            textModel.init();
            textModel.setMaterial(material);
        }
        float advance = textModel.letterSize * fontSize;
        float x = 0;
        if (align == TextChunkAlign.CENTER)
        {
            // Five letters at an advance of 0.96 (32 × 0.03) start at -1.92, so they span -1.92 to
            // 1.92.
            x = -(str.Length - 1) * advance / 2;
        }
        else if (align == TextChunkAlign.RIGHT)
        {
            // The last letter lands at 0.
            x = -(str.Length - 1) * advance;
        }
        textModel.letters = new SpriteDefinition[str.Length];
        for (int i = 0; i < str.Length; i++)
        {
            string letter = string.Empty + str[i];
            // Narrow letters shift right within their slot.
            float shift = textModel.getLetterShift(letter) * fontSize;
            textModel.letters[i] = textModel.createLetterSprite(letter, new Vector3(x + shift, 0, 0), fontSize);
            x += advance;
        }
        textModel.populateMesh();
    }
}
