/*
 * Base for objects that react to touch messages. Every touch hook is an empty virtual for
 * subclasses to override, and grabThisObject hands this object to the caller to pick up.
 */
using UnityEngine;

[System.Serializable]
public class InteractiveGameObject : MonoBehaviour
{

	// Use this for initialization
	public virtual void  Start ()
	{
	
	}
	
	
	public virtual void  grabThisObject (GameObject rayCastManager)
	{
        print("hello");
		// Without SendMessageOptions, Unity logs an error if the manager has no performPickUp
		// method.
		rayCastManager.SendMessage("performPickUp",gameObject);
	}
	
	public virtual void  onBeginTouch (InteractionObject io)
	{
	}
	
	public virtual void  onMoveTouch (InteractionObject io)
	{
	}
	
	public virtual void  onLostTouch (InteractionObject io)
	{
	}
	
	public virtual void  onStationaryTouch (InteractionObject io)
	{
	}
	
	public virtual void  onEndTouch (InteractionObject io)
	{
	}
	
    public virtual void onCancelTouch(InteractionObject io)
    {
    }
}
