/*
 * Pops a hint graphic in after waitDelay seconds and shrinks it away whenever the PeaShooter's
 * shot total changes. Start looks up the shooter on _LevelShooter and begins hidden at one tenth
 * scale. The animating flag blocks overlapping tweens, and completeShow and completeHide, run by
 * iTween when each tween ends, flip isHidden and restart the lastHide timer.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TapNavigation : MonoBehaviour
{
	public float waitDelay = 3;
	bool isHidden;
	bool animating;
	float lastHide;
	
	public PeaShooter peaShooter;
	public int lastTotal;
	
	public void Start()
	{
		GameObject theShooter;
		theShooter = GameObject.Find("_LevelShooter");
		peaShooter = theShooter.GetComponent(typeof(PeaShooter)) as PeaShooter;
		lastHide = Time.time;
		isHidden = true;
		// The renderer stays off until forceShow so the shrunken object is not seen.
		renderer.enabled = false;
		iTween.ScaleTo(gameObject, new Hashtable() {{"time",0.1f},{"scale",new Vector3(0.1f,0.1f,0.1f)}});
		
	}
	
	public void Update()
	{
		if(isHidden == false)
		{
			// lastTotal starts at its inspector value, so the first shot seen while shown triggers
			// a hide.
			if(lastTotal!=peaShooter.getTotalShots()) 
			{
				forceHidden();
				lastTotal = peaShooter.getTotalShots();
			}	
			// While already shown, this replays the grow and punch tween every waitDelay seconds
			// after the last one ended.
			if(Time.time - lastHide > waitDelay) forceShow();
		} else {
			if(Time.time - lastHide > waitDelay)
			{
				forceShow();
			}
		}
	}
	
	public virtual void forceShow()
	{
		// Requests made during a running tween are dropped, not queued.
		if(animating == false)
		{
			renderer.enabled = true;
			iTween.ScaleTo(gameObject, new Hashtable() {{"time",0.4f},{"scale",new Vector3(1,1,1)},{"oncomplete","completeShow"}});
			iTween.PunchRotation(gameObject, new Hashtable() {{"time",1.4f},{"z",-50}});
			animating = true;
		}
	}
	
    public virtual void forceHidden()
	{
		if(animating == false)
		{
			iTween.ScaleTo(gameObject, new Hashtable() {{"time",0.4f},{"scale",new Vector3(0.1f,0.1f,0.1f)},{"oncomplete","completeHide"}});
			iTween.PunchRotation(gameObject, new Hashtable() {{"time",0.4f},{"z",180}});
			animating = true;
		}
	}
	
	public virtual void completeShow()
	{
		animating = false;
		isHidden = false;
		// The timer restarts when an animation ends, not when it starts.
		lastHide = Time.time;
	}
	
    public virtual void completeHide()
	{
		animating = false;
		renderer.enabled = false;
		isHidden = true;
		lastHide = Time.time;
	}

}
