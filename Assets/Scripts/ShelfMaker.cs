/*
 * Keeps a downward stack of shelves. startShelfs creates shelfCount shelves drawHeight apart,
 * going down from nextHeight. redraw replaces the top shelf with a new one at the bottom once the
 * top shelf is far enough above the view. Each shelf sits at x = -15. With even odds it is
 * mirrored, its x scale set to -1 and its position moved to x = 15, so its row still spans -15 to
 * 15.
 */
using System;
using UnityEngine;

[Serializable]
public class ShelfMaker : MonoBehaviour
{
	
	public GameObject shelfPrefab;
	
	HashArray shelfArray  = new HashArray();
	
	public int shelfCount = 20;
	
	public float gap = 2.0f;
	
	public float drawWidth = 30f;
	
	public float drawHeight= 2f;
	
	public float nextHeight;
	
	public virtual  void  Start ()
	{
		startShelfs ();
	}
	
	public virtual void  startShelfs ()
	{
		for (int i = 0; i < shelfCount; i++)
		{
			GameObject newShelf = (GameObject) UnityEngine.Object.Instantiate(shelfPrefab);
			
			Shelf thisShelf = (Shelf) newShelf.GetComponent (typeof(Shelf));
			
			if ((thisShelf != null))
			{
				thisShelf.makeBits ();
				thisShelf.transform.position = new Vector3(-15,nextHeight,0);
				nextHeight-=drawHeight;
				if (UnityEngine.Random.Range(0,2) == 0)
				{
					{
						Vector3 scale = thisShelf.transform.localScale;
						scale.x = -1;
						thisShelf.transform.localScale = scale;
					}{	
						Vector3 position = thisShelf.transform.position;
						position.x = -thisShelf.transform.position.x;
						thisShelf.transform.position = position;
					}
				}
			}
			shelfArray.Add (thisShelf);
		}
	}
	
	public virtual void redraw(float viewLoc)
	{
		var aShelf  = shelfArray.Get(0) as Shelf;
		// A shelf is recycled once it sits more than 30 units above viewLoc. For example, a view
		// at -40 and a shelf at -5 give 35. At most one shelf is replaced per call.
		if (-viewLoc + aShelf.transform.position.y > 30)
		{
			shelfArray.RemoveAt(0);
			
			UnityEngine.Object.Destroy (aShelf.gameObject);
			
			
			GameObject newShelf = (GameObject)UnityEngine.Object.Instantiate(shelfPrefab);
			
			Shelf thisShelf = (Shelf) newShelf.GetComponent (typeof(Shelf));
			
			if ((thisShelf != null))
			{
				thisShelf.makeBits ();
				thisShelf.transform.position = new Vector3(-15,nextHeight,0);
				nextHeight-=drawHeight;
			}
			if (UnityEngine.Random.Range(0,2) == 0)
			{
				Vector3 scale = thisShelf.transform.localScale;
				scale.x = -1;
				thisShelf.transform.localScale = scale;
				{
					Vector3 position = thisShelf.transform.position;
					position.x = -thisShelf.transform.position.x;
					thisShelf.transform.position = position;
				}
			}

			shelfArray.Add (thisShelf);
		}
	}

    public virtual void Main() { }
}
