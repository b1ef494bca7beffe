using UnityEngine;

[System.Serializable]

/// <summary>
/// The class controls the display of a virtual message.
/// </summary>

public class TweenController : MonoBehaviour {
	
	private Vector3 startLoc ;
	private Transform message;
	
	public Vector3 displaceIn = new Vector3(-20,0,0);
	public Vector3 displaceOut = new Vector3(20,0,0);
	
	public float exitTime = 0.6f;
	public float enterTime = 0.6f;
	
	public bool autoDestruct = false;
	
	//Setup the initial values of the control
	public virtual void setup (){
		// Must run before hideDisplay or TweenInOut, which use message and startLoc.
		message = transform;
		startLoc = transform.position;
		hideDisplay();
	}
	
	//Hide all the elements in the display for this virtual object.
	public virtual void hideDisplay (){
		gameObject.active = false ;
		
		// Passing true finds already inactive children, so every child is switched off and later
		// back on.
		Component[] ts = gameObject.GetComponentsInChildren(typeof(Transform),true);
		foreach(Transform t in ts){
			t.gameObject.active = false;
		}
		
		message.position = startLoc + displaceIn;
	}
	
	public virtual void TweenInOut(){
		TweenInOut (0);
	}
	
	//Activte all the objects in the direcory for this virtual object.
	public virtual void TweenInOut (float delay){
		gameObject.active = true ;
		
		Component[] ts = gameObject.GetComponentsInChildren(typeof(Transform),true);
		foreach(Transform t in ts){
			t.gameObject.active = true;
		}
		
		// Reset first so each entry slides from the same offset, e.g. startLoc (0,0,0) starts at
		// (-20,0,0).
		message.position = startLoc + displaceIn;
		
		iTween.MoveTo(gameObject,
			iTween.Hash("delay",delay,"position", startLoc,"time", enterTime,"easetype", "easeOutBack"));
		
		// With delay 1 and enterTime 0.6, remove runs at 3.6 s, two seconds after arrival.
		if(autoDestruct)
			Invoke("remove",delay + enterTime + 2);
	}
	
	//A safe delayed removal.
	//Removes the book from view by animating it off the screen.
	public virtual void remove ( float delay){
		// Invoke by name runs the parameterless remove.
		Invoke("remove", delay);
	}
	
	//Removes the virtual book by animating it off the screen.
	public virtual void remove (){
		// The object stays active, only moved off to startLoc + displaceOut.
		Vector3 spt = startLoc + displaceOut;
		iTween.MoveTo(gameObject,
			iTween.Hash("position", spt, "time", exitTime,
					"easetype", "easeInBack" ));
	}
}
