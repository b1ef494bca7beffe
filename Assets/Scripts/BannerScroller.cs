/*
 * Scrolls two banner tiles leftward in an endless loop and, as a rollover button, opens a store
 * URL when pressed, ignoring further presses for two seconds.
 */
using UnityEngine;

public class BannerScroller : RollOverButton
{
	
	bool isUsed;
	public Transform scrollA;
	public Transform scrollB;
	float change = 48.93f;
	public float scrollSpeed = 5f;
	
	public override void Start()
	{
		base.Start();
	}
	
	public override void Update()
	{
		float t = -Time.deltaTime*scrollSpeed;
		
		float newA = scrollA.position.x + t;
		
		// Wraps A by one tile width once it passes -change; with change 48.93, a position of -49.0
		// becomes -0.07.
		newA = (newA<-change)?newA+change:newA;
		scrollA.position = new Vector3(newA, scrollA.position.y, scrollA.position.z);
		
		// When A is past half a width left (below -24.465), B sits one width to its right,
		// otherwise one width to its left, so the two tiles stay adjacent.
		if(scrollA.position.x < -change/2)
		{
			scrollB.position = new Vector3(scrollA.position.x+change, scrollB.position.y, scrollB.position.z);
		}else{
			scrollB.position = new Vector3(scrollA.position.x - change, scrollB.position.y, scrollB.position.z);
		}
		
	}

	public override void doAction()
	{
		if(isUsed==false)
		{
			base.doAction();
			Debug.Log("do play button action");
			
			Application.OpenURL("itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=YOUR_APP_ID&mt=8");	
			isUsed = true;
			// The guard is cleared by resetButton two seconds later.
			Invoke("resetButton",2.0f);
		}
	}
	
	public override void resetButton()
	{
		isUsed = false;
	}
}
