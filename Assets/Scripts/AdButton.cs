/*
 * Makes a standard button that, when pressed, sends goSelectedAd up its parent chain before
 * running the base action.
 */
using System;
using UnityEngine;

[Serializable]
public class AdButton : StandardButton
{
	public AdButton()
	{
		
	}
	public virtual  void  Start ()
	{
		base.Start ();
	}
	public override void doAction()
	{
		print("do action");
		base.SendMessageUpwards("goSelectedAd",SendMessageOptions.DontRequireReceiver);
		base.doAction();
	}

	public virtual void Main(){}
}
