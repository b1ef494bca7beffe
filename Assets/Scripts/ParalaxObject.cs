/*
 * Turns one group into a repeating parallax strip: Start clones it twice under this object, and
 * updateParalax shifts the whole strip by the fractional part of its input, times fullDist. The
 * clones are moved to whichever sides of groupA the shift would leave uncovered, so the wrap at
 * each whole unit of input is seamless.
 */
using UnityEngine;

[System.Serializable]
public class ParalaxObject : MonoBehaviour
{
	//useful for when the group is hooked up to something else
	public Transform mainTrans;
	public Transform groupA;
	public Transform[] groups;
	public float scrollScale = 1;
	float sScale = 1;
	public float fullDist = 165;
	public float moveSpeed = 1;
	public bool useWind = true;
	public float windFact;
	public int scaleMult = 1;

	public void Start()
	{
		//the total scale is how much larger this group will be compared to
		//the scroll it makes
		scaleMult = 2;
		mainTrans = gameObject.transform;
		
		// Always two entries, since updateParalax reads groups[0] and groups[1] directly.
		groups = new Transform[scaleMult];
		for(var j = 0; j< scaleMult; j++)
		{
			GameObject groupObj = (GameObject)Instantiate(groupA.gameObject, groupA.position, groupA.rotation);
			
			groups[j] = groupObj.transform;
			groups[j].parent = mainTrans;
			
			// Clone j starts (j+1)*fullDist to the right of groupA; updateParalax repositions both
			// on its first call.
			groups[j].position = new Vector3(groups[j].position.x + (fullDist*(j+1)), groups[j].position.y, groups[j].position.z);
		}
		sScale = 1*scrollScale;
		
	}
	
	public virtual void updateParalax(float per,float wind)
	{
		float move = per*sScale;
		if(useWind) move += wind*windFact;
		//generate the move
		int all = (int)Mathf.Round(move);
		
		// Round leaves a fraction between -0.5 and 0.5; with per 0.3, no wind and fullDist 165,
		// fraction is 0.3 and newLoc is -49.5.
		float fraction = move - all;
		
		float newLoc = -fraction*fullDist;
		
		mainTrans.position = new Vector3(newLoc, mainTrans.position.y, mainTrans.position.z);
		// When newLoc is exactly zero, neither branch runs and the clones keep their last
		// positions.
		if(newLoc > 0)
		{
			groups[0].position = new Vector3(groupA.position.x-fullDist, groups[0].position.y, groups[0].position.z);
			groups[1].position = new Vector3(groupA.position.x+fullDist, groups[1].position.y, groups[1].position.z);
		}
		if(newLoc < 0)
		{
			groups[0].position = new Vector3(groupA.position.x+fullDist, groups[0].position.y, groups[0].position.z);
			groups[1].position = new Vector3(groupA.position.x-fullDist, groups[1].position.y, groups[1].position.z);
		}

	}
	

}
