/*
 * Makes a block act as a navigation target. Once unlocked and allowed, a ball hit sets it active
 * and loads the level select scene for its world after a short delay. allow and disAllow also
 * switch any bomb on the same object and its rigidbody's kinematic state.
 */
using System;
using UnityEngine;

[System.Serializable]
public class NavigationBlock : MonoBehaviour
{
	public int targetDestination;
	public bool activated;
	private bool isNav;
	private bool forceOff;

	public NavigationBlock()
	{
		targetDestination = 1;
	}

	/// <summary>
	/// Reacts only while unlocked, not forced off and not already active. Setting activated stops
	/// repeat hits from queuing the scene change more than once.
	/// </summary>
	public virtual void hitByBall(ContactPoint contact)
	{
		Debug.Log("whack " + this.isNav + " " + this.forceOff + " " + this.activated);
		if (this.isNav && !this.forceOff && !this.activated)
		{
			this.activated = true;
			this.Invoke("hitObject", 0.3f);
			this.Invoke("doDestination", 0.6f);
		}
	}

	public virtual void hitObject()
	{
	}

	/// <summary>
	/// Saves the chosen world name and changes scene. For example, a target of 2 stores
	/// World2_level and loads levelSelect002, through SceneHopper when present.
	/// </summary>
	public virtual void doDestination()
	{
		string worldName =  "World" +targetDestination +  "_level";
		string sceneName = "levelSelect00" +this.targetDestination;
		PlayerPrefs.SetString("currentGameWorld", worldName);
		GameObject sceneHopper = GameObject.Find("SceneHopper");
		if (sceneHopper != null)
		{
			sceneHopper.SendMessage("QueueNextScene", sceneName);
		}
		else
		{
			Application.LoadLevel(sceneName);
		}
	}

	public virtual void allow()
	{
		if (this.isNav)
		{
			this.forceOff = false;
            if (base.gameObject.GetComponent(typeof(BombBlock)) != null)
			{
				BombBlock bombBlock = base.gameObject.GetComponent(typeof(BombBlock)) as BombBlock;
				bombBlock.allowBomb();
			}
			this.rigidbody.isKinematic = false;
		}
	}

	public virtual void disAllow()
	{
		if (this.isNav)
		{
			this.forceOff = true;
            if (base.gameObject.GetComponent(typeof(BombBlock)) != null)
            {
				BombBlock bombBlock = base.gameObject.GetComponent(typeof(BombBlock)) as BombBlock;
				bombBlock.disableBomb();
			}
			this.rigidbody.isKinematic = true;
		}
	}

	/// <summary>
	/// Unlocking makes the block a physics body, so hits can move it.
	/// </summary>
	public virtual void unLockNav()
	{
		Debug.Log("unlock " + this.targetDestination);
		this.isNav = true;
		this.rigidbody.isKinematic = false;
	}

	public virtual void lockNav()
	{
        if (base.gameObject.GetComponent(typeof(BombBlock)) != null)
        {
			BombBlock bombBlock = base.gameObject.GetComponent(typeof(BombBlock)) as BombBlock;
			bombBlock.disableBomb();
		}
		this.isNav = false;
		this.rigidbody.isKinematic = true;
	}
    public virtual void Main()
    {
    }
}
