/*
 * Hides the padlock by lifting it 100 units above the Y recorded in Start and shows it by
 * restoring that Y; calling hideMe before Start offsets from the inspector value.
 */
using UnityEngine;

[System.Serializable]
public class PadLockController : MonoBehaviour
{
	public float origionalY = 5f;

	public virtual void  Start ()
	{
		origionalY = transform.position.y;
	}

	public virtual void  hideMe ()
	{
		float hiddenY = origionalY + 100;
		Vector3 position = transform.position;
		position.y = hiddenY;
		transform.position = position;
	}

	public virtual void  showMe ()
	{
		Vector3 position = transform.position;
		position.y = origionalY;
		transform.position = position;
	}

	public virtual void  Update ()
	{
	}

	public virtual void  Main ()
	{
	}
}
