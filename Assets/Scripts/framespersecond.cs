/*
 * Shows frames per second in this object's GUIText, averaged over updateInterval seconds. It
 * disables itself at Start when no GUIText is attached.
 */
using System;
using UnityEngine;

[Serializable]
public class framespersecond : MonoBehaviour
{
	
	
	
	public float updateInterval = 0.500000f;
	
	private float accum;
	
	private int frames;
	
	private float timeleft;
	
	public virtual  void  Start ()
	{
		if ( !this.guiText )
		{
			print ("FramesPerSecond needs a GUIText component!");
			this.enabled = false;
			return;
		}
		this.timeleft = this.updateInterval;
	}
	
	public virtual  void  Update ()
	{
		{
			this.timeleft -= Time.deltaTime;
			// Sums each frame's rate scaled by timeScale, and dividing by frames gives the
			// average. For example, 30 frames at 60 fps show 60.
			this.accum += Time.timeScale / Time.deltaTime;
			this.frames = this.frames + 1;
			if ( 0 < this.timeleft )
			{
				return;
			}
		}
		this.guiText.text = string.Empty + this.accum / this.frames;
		this.timeleft = this.updateInterval;
		this.accum = 0f;
		this.frames = 0;
	}

	public virtual void Main(){}
}
