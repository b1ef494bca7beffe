/*
 * End-of-level results panel: a score string from the game picks the success title and sound tier,
 * shot counts fill the small texts, and the end-of-level calls choose which buttons show before
 * the panel tweens into view. Awake pins the panel to a fixed pose, records that pose in a new
 * scene object, then moves and tilts the panel away from it, and show tweens it back.
 * setScoreString has to run before endLevelSuccess for the matching title and sound to be used;
 * otherwise tier 1 and the inspector title stay.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class InGameBookController : GameScoreBoard
{
	public TextDisplay titleDisplay;

	public TextDisplay startDisplay;

	public TextDisplay totalStarsDisplay;

	public string successText = "Level Complete";

	public string successText1 = "You Passed";

	public string successText2 = "Well done !";

	public string successText3 = "Excellent !";

	public string failText = "You got an F";

	public RollOverButton tryAgainButton;

	public RollOverButton nextButton;

	public RollOverButton replayButton;

	public RollOverButton gameCenterButton;

	public RollOverButton gameCenterButton2;

	public TextDisplay smallText1;

	public TextDisplay smallText2;

	private Transform targetTransform;

	public GameObject sliderHide;

	public AudioSource playSuccess;

	public AudioSource playSuccess1;

	public AudioSource playSuccess2;

	public AudioSource playFail;

	public int successType = 1;

	public virtual void  Awake ()
	{
		bool visible = true;
		smallText1.gameObject.active = visible;
		smallText2.gameObject.active = visible;
		if (startDisplay.gameObject.active != visible)
		{
			startDisplay.gameObject.active = visible;
		}
		Vector3 position = transform.position;
		position.x = -1.951003f;
		transform.position = position;
		Vector3 position2 = transform.position;
		position2.y = -0.5526386f;
		transform.position = position2;
		Vector3 position3 = transform.position;
		position3.z = 10f;
		transform.position = position3;
		// The resting pose is copied into a separate object before the offset below, so show() has
		// a fixed goal; doing the offset first would make the tween target the displaced pose.
		GameObject bookTransformObject = new GameObject ("BookTransform");
		targetTransform = bookTransformObject.transform;
		targetTransform.position = transform.position;
		targetTransform.rotation = transform.rotation;
		// Pushes the panel off by (-10, -20, -15) and turns it 40° about Y, then 30° about X,
		// relative to the resting pose.
		transform.position = targetTransform.position + new Vector3 (-10f, -20f, -15f);
		transform.rotation = targetTransform.rotation * Quaternion.AngleAxis (40f, new Vector3 (0f, 1f, 0f)) * Quaternion.AngleAxis (30f, new Vector3 (1f, 0f, 0f));
	}

	public override void  setShotsTaken (int shots, int best, bool success)
	{
		string bestText = string.Empty + best;
		// Zero or a negative best means no recorded best and is shown as n/a.
		if (best <= 0)
		{
			bestText = "n/a";
		}
		smallText1.DrawText ("shots fired = " + shots);
		smallText2.DrawText ("best for >>> = " + bestText);
		if (shots >= 300)
		{
			AchievementHandler.ReportAchievement (GCACHIEVEMENTS.SHOOT_300);
		}
	}

	public override void  setTotalDisplay (string str)
	{
		if (totalStarsDisplay != null)
		{
			totalStarsDisplay.DrawText (str);
		}
	}

	public override void  setScoreString (string str)
	{
		if (str != null)
		{
			// Only these three exact strings change the tier; any other string, null included,
			// keeps the previous title and successType but is still passed to startDisplay.
			if (str == "><<")
			{
				successText = successText1;
				successType = 1;
			}
			else
			{
				if (str == ">><")
				{
					successText = successText2;
					successType = 2;
				}
				else
				{
					if (str == ">>>")
					{
						successText = successText3;
						successType = 3;
						AchievementHandler.ReportAchievement (GCACHIEVEMENTS.COMPLETE_IN_THREE);
					}
				}
			}
		}
		if (startDisplay != null)
		{
			startDisplay.DrawText (str);
		}
	}

	public override void  endLevelSuccess ()
	{
		// Tier 3 uses the plain playSuccess source; a successType outside 1 to 3 plays no sound.
		if (successType == 1)
		{
			playSuccess1.Play ();
		}
		else
		{
			if (successType == 2)
			{
				playSuccess2.Play ();
			}
			else
			{
				if (successType == 3)
				{
					playSuccess.Play ();
				}
			}
		}
		tryAgainButton.hideButton ();
		nextButton.showButton ();
		replayButton.showButton ();
		titleDisplay.DrawText (successText);
		show ();
		base.endLevelSuccess ();
	}

	public override void  endLevelFailure ()
	{
		playFail.Play ();
		tryAgainButton.showButton ();
		nextButton.hideButton ();
		replayButton.hideButton ();
		titleDisplay.DrawText (failText);
		show ();
		base.endLevelFailure ();
	}

	public override void  show ()
	{
		GameObject handSprite = GameObject.Find ("handSprite_PRE");
		if (handSprite != null)
		{
			handSprite.active = false;
		}
		Hashtable slideArgs = new Hashtable ();
		// Slides sliderHide 10 units down over 0.3 s while the panel moves and turns to the
		// recorded pose over 1 s.
		slideArgs.Add ("position", sliderHide.transform.position - new Vector3 (0f, 10f, 0f));
		slideArgs.Add ("time", 0.3f);
		iTween.MoveTo (sliderHide, slideArgs);
		Hashtable moveArgs = new Hashtable ();
		moveArgs.Add ("position", targetTransform.position);
		moveArgs.Add ("time", 1f);
		iTween.MoveTo (this.gameObject, moveArgs);
		Hashtable rotateArgs = new Hashtable ();
		rotateArgs.Add ("rotation", targetTransform);
		rotateArgs.Add ("time", 1f);
		iTween.RotateTo (this.gameObject, rotateArgs);
		base.show ();
	}

	public override void  hide ()
	{
		base.hide ();
	}

	public override void  Main ()
	{
	}
}
