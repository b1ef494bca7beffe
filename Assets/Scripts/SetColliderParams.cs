/*
 * On start, builds one shared physics material from the three inspector values and assigns it to
 * every collider on this object and its children, inactive ones included.
 */
using System;
using UnityEngine;

[Serializable]
public class SetColliderParams : MonoBehaviour
{
	public float dynamicFriction = 0.5f;
	public float staticFriction = 0.5f;
	public float bouncyness = 0.5f;

	public virtual void Start () {
		print("start material");
		PhysicMaterial bouncyMaterial = new PhysicMaterial();
		bouncyMaterial.dynamicFriction = dynamicFriction;
		bouncyMaterial.staticFriction = staticFriction;
		bouncyMaterial.bounciness = bouncyness;

		Component[] thisCollider = gameObject.GetComponentsInChildren(typeof(Collider), true);

		foreach (Collider thisSingleCollider in thisCollider)
		{
			thisSingleCollider.material = bouncyMaterial;
		}
	}

}
