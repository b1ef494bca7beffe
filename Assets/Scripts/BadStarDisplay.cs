/*
 * Flies a star object from a given start point to targetLoc while growing it, then removes it.
 * initialize starts two two-second iTween tweens, and the move's onComplete callback calls
 * finishme, which destroys the object 0.1 seconds later.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class BadStarDisplay : MonoBehaviour
{
	public Vector3 targetLoc;
	public Vector3 startLoc;

	public BadStarDisplay(){
	}

	public virtual void  initialize ( Vector3  start  ){
		startLoc = start;
		transform.position = start;
		iTween.MoveTo ( gameObject , (new Hash (){{"time",2f},{"position",targetLoc},{"onComplete","finishme"},{"easeType","easeInExpo"}} ));
		iTween.ScaleTo ( gameObject , (new Hash (){{"time",2f},{"x",1.23f},{"y",1.23f},{"z",1.23f},{"easeType","easeOutExpo"}} ));
	}

	public virtual void  finishme (){
		Destroy ( gameObject , 0.1f );
	}

	public virtual void Main (){
	}
}
