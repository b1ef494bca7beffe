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
		float num = origionalY + 100;
		Vector3 position = transform.position;
		float y;
		position.y = y = num;
		Vector3 vector2;
		transform.position = vector2 = position;
	}

	public virtual void  showMe ()
	{
		float num = origionalY;
		Vector3 position = transform.position;
		float y;
		position.y = y = num;
		Vector3 vector2;
		transform.position = vector2 = position;
	}

	public virtual void  Update ()
	{
	}

	public virtual void  Main ()
	{
	}
}
