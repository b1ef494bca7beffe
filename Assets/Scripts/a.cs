/*
 * Orbits this object around the world origin at 20 degrees per second while it faces target. A
 * hard shake of the device reloads the current level, and each new touch fires a sphere while
 * deathZone still allows it.
 */
using System;
using UnityEngine;

[Serializable]
public class a : MonoBehaviour
{
	
	public Transform target;
	
	public GameObject goSphere;
	
	public string thislevel;
	
	public virtual void  Awake ()
	{
		this.thislevel = Application.loadedLevelName;
	}
	
	public virtual void  Update ()
	{
		this.transform.RotateAround (Vector3 .zero, Vector3 .up, 20 * Time.deltaTime);
		this.transform.LookAt (target);
		Vector3 accel = Input.acceleration;
		if (accel.magnitude > 1.7f)           
		{
			Application.LoadLevel (thislevel);
		}
		if (!target)           
			return;
		if (!deathZone.activeWeapon)           
			return;
		var i = 0;
		var touches = Input.touches;
		var touchCount = touches.Length;
		while (i < touchCount) {
            var finger = touches[i];			
			var fingerPhase = finger.phase;
    		if (fingerPhase == TouchPhase.Began)
			{
				var ray = Camera.main.ScreenPointToRay(new Vector3(finger.position.x, finger.position.y, 0));
				var theSphere = (GameObject)UnityEngine.Object.Instantiate (goSphere);
				theSphere.transform.position = ray.origin;
				var clickDir = ray.direction;
				var sphereRigidBody = theSphere.rigidbody;
				// The force is scaled by mass, so every sphere gets the same change in speed along
				// the touch ray.
				sphereRigidBody.AddForce (clickDir * sphereRigidBody.mass * 3000);
			}
			i++;
		}
	}

    public virtual void Main() { }
}
