/*
 * Two-state switch that shows one of two renderers and flips state each time a ball hits it.
 */
using UnityEngine;

[System.Serializable]
public class MonsterSwitch : MonoBehaviour
{
	private bool isEnabled = true;

	public bool activated = true;

	public Renderer onState;

	public Renderer offState;

	public bool isToggle = true;

	public virtual void  Start ()
	{
		setStartState ();
	}

	/// <summary>
	/// Matches the renderers to the activated value set in the inspector.
	/// </summary>
	public virtual void  setStartState ()
	{
		if (activated == true)
		{
			onState.enabled = true;
			offState.enabled = false;
		}
		else
		{
			if (!activated)
			{
				onState.enabled = false;
				offState.enabled = true;
			}
		}
	}

	public virtual void  switchOn ()
	{
		activated = true;
		onState.enabled = true;
		offState.enabled = false;
	}

	public virtual void  switchOff ()
	{
		activated = false;
		onState.enabled = false;
		offState.enabled = true;
	}

	public virtual void  hitByBall (ContactPoint contact)
	{
		Debug.Log ("gotcha");
		if (isEnabled)
		{
			if (!activated)
			{
				switchOn ();
			}
			else
			{
				if (activated == true)
				{
					switchOff ();
				}
			}
			// A non-toggle switch flips once on the first hit and then ignores later hits.
			if (!isToggle)
			{
				isEnabled = false;
			}
		}
	}

	public virtual void  Main ()
	{
	}
}
