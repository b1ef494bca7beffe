/*
 * Turns the object in place about rAxis every frame by speedFactor degrees per second, scaled by
 * frame time.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateModelScale : MonoBehaviour
{
	public float speedFactor = 1.0f;
	public Vector3 rAxis = new Vector3(0,1,0);
	private Transform trans;

	public virtual void Start()
	{
		this.trans = this.transform;
	}

	public virtual void Update () {
		this.trans.RotateAround(trans.position, rAxis, Time.deltaTime * speedFactor );
	}

}
