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

	public virtual void  setStartState ()
	{
		bool flag = true;
		bool flag2 = activated;
		if (flag2 == flag)
		{
			onState.enabled = true;
			offState.enabled = false;
		}
		else
		{
			if (!flag2)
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
		bool flag = true;
		Debug.Log ("gotcha");
		if (isEnabled)
		{
			bool flag2 = activated;
			if (!flag2)
			{
				switchOn ();
			}
			else
			{
				if (flag2 == flag)
				{
					switchOff ();
				}
			}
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
