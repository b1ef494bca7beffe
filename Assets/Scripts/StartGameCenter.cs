/*
 * When the start-game-ready notification arrives, tells an object named AchievmentDisplay, if it
 * exists, to run StartGameCenter.
 */
using System;
using UnityEngine;

[Serializable]
public class StartGameCenter : MonoBehaviour
{
	
	public virtual  void  Awake ()
	{
		NotificationCenter.DefaultCenter().AddObserver(this.gameObject, "OnStartGameReady" );
	}

	public virtual  void  OnStartGameReady ()
	{
		GameObject theAchDisplay = GameObject.Find("AchievmentDisplay");
		
		if (theAchDisplay != null)
		{
			theAchDisplay.SendMessage("StartGameCenter");
		}
	}

	public virtual void Main(){}
}
