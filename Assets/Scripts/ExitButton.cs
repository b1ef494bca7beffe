/*
 * Rollover button that quits the application on its first press; resetButton clears that guard.
 */
using UnityEngine;

public class ExitButton : RollOverButton
{
	bool isUsed;
	
	public override void doAction()
	{
		print("pow");
		if(isUsed==false)
		{
			base.doAction();
			isUsed = true;
			Application.Quit();
		}
	}
	
	public override void resetButton()
	{
		isUsed = false;
	}
}
