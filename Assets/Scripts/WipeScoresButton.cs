/*
 * Button whose action runs the base action, then resets all stars and level locks through
 * scoreData.
 */
using UnityEngine;

[System.Serializable]
public class WipeScoresButton : RollOverButton
{
	private bool isUsed;

	public ScoreData scoreData;

	public override void  doAction ()
	{
		if (!isUsed)
		{
			base.doAction ();
			scoreData.wipeAllStars ();
			Debug.Log ("wipedScores");
		}
	}

	public override void  Main ()
	{
	}
}
