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
		bool flag = true;
		smallText1.gameObject.active = flag;
		smallText2.gameObject.active = flag;
		if (startDisplay.gameObject.active != flag)
		{
			startDisplay.gameObject.active = flag;
		}
		float num = -1.951003f;
		Vector3 position = transform.position;
		float x;
		position.x = x = num;
		Vector3 vector2;
		transform.position = vector2 = position;
		float num2 = -0.5526386f;
		Vector3 position2 = transform.position;
		float y;
		position2.y = y = num2;
		Vector3 vector4;
		transform.position = vector4 = position2;
		int num3 = 10;
		Vector3 position3 = transform.position;
		float z;
		position3.z = z = (float)num3;
		Vector3 vector6;
		transform.position = vector6 = position3;
		GameObject gameObject = new GameObject ("BookTransform");
		targetTransform = gameObject.transform;
		targetTransform.position = transform.position;
		targetTransform.rotation = transform.rotation;
		transform.position = targetTransform.position + new Vector3 ((float)(-10), (float)(-20), (float)(-15));
		transform.rotation = targetTransform.rotation * Quaternion.AngleAxis ((float)40, new Vector3 ((float)0, (float)1, (float)0)) * Quaternion.AngleAxis ((float)30, new Vector3 ((float)1, (float)0, (float)0));
	}

	public override void  setShotsTaken (int shots, int best, bool success)
	{
		string text = string.Empty + best;
		if (best <= 0)
		{
			text = "n/a";
		}
		smallText1.DrawText ("shots fired = " + shots);
		smallText2.DrawText ("best for >>> = " + text);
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
		string text = str;
		if (text != null)
		{
			if (text == "><<")
			{
				successText = successText1;
				successType = 1;
			}
			else
			{
				if (text == ">><")
				{
					successText = successText2;
					successType = 2;
				}
				else
				{
					if (text == ">>>")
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
		int num = successType;
		if (num == 1)
		{
			playSuccess1.Play ();
		}
		else
		{
			if (num == 2)
			{
				playSuccess2.Play ();
			}
			else
			{
				if (num == 3)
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
		GameObject gameObject = GameObject.Find ("handSprite_PRE");
		if (gameObject != null)
		{
			gameObject.active = false;
		}
		GameObject gameObject2 = sliderHide;
		Hashtable hashtable = new Hashtable ();
		hashtable.Add ("position", sliderHide.transform.position - new Vector3 ((float)0, (float)10, (float)0));
		hashtable.Add ("time", 0.3f);
		iTween.MoveTo (gameObject2, hashtable);
		GameObject gameObject3 = this.gameObject;
		Hashtable hashtable3 = new Hashtable ();
		hashtable3.Add ("position", targetTransform.position);
		hashtable3.Add ("time", 1f);
		iTween.MoveTo (gameObject3, hashtable3);
		GameObject gameObject4 = this.gameObject;
		Hashtable hashtable5 = new Hashtable ();
		hashtable5.Add ("rotation", targetTransform);
		hashtable5.Add ("time", 1f);
		iTween.RotateTo (gameObject4, hashtable5);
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
