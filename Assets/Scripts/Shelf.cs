/*
 * Builds one row of platforms across drawWidth (30 units) by cloning the block prefab, with
 * random-width blocks and random gaps placed from left to right.
 */
using System;
using UnityEngine;

[Serializable]
public class Shelf : MonoBehaviour
{
    
    public GameObject block;
    
    private float drawWidth;
    
    float minHoleWidth;
    
    float maxHoleWidth;

    float minPlat;
    
    private Transform[] bits;
    
    
    public Shelf()
    {
        drawWidth = 30f;
        minHoleWidth = 2.0f;
        maxHoleWidth = 10.0f;
        minPlat = 3f;
         
    }
    public virtual void  makeBits ()
    {
        var keepAdding = false;
        
        int plats = 0;
        float current = 0.0f;
        while (!keepAdding)
        {
            GameObject theBlock = (GameObject) UnityEngine.Object.Instantiate(block);
            theBlock.transform.parent = transform;
            // The upper bound leaves room for a minimum gap and a minimum platform, and Mathf.Max
            // keeps it from dropping below minPlat. For example, at current 20 the bound is
            // 30−20−3−2 = 5.
            float width = UnityEngine.Random.Range(minPlat,Mathf.Max(minPlat,drawWidth-current-minPlat-minHoleWidth));

            if (current + width > drawWidth)
            {
                // Trims the block so that it ends exactly at drawWidth, and ends the loop after
                // this block.
                width += (drawWidth-(current+width));
                keepAdding = true;
            }

            {
                Vector3 scale = theBlock.transform.localScale;
                scale.x = width;
                theBlock.transform.localScale = scale;
            }
            {
                Vector3 position = theBlock.transform.position;
                position.x = current + width / 2;
                theBlock.transform.position = position;
            }
            current+= width;
            float holeWidth = UnityEngine.Random.Range(minHoleWidth,maxHoleWidth);
            // A gap that would run past the edge ends the row instead, so the last block may stop
            // short of drawWidth.
            if (current+holeWidth > drawWidth)
            {
                keepAdding = true;
            }else
            {
                current+=holeWidth;
            }
        }
    }
    
    public virtual void  arrange ( float awidth  )
    {
    }

    public virtual void Main() { }
}
