using System;
using UnityEngine;

/// <summary>
/// Start does no work, so this component adds no behaviour.
/// </summary>
[Serializable]
public class MakePersistent : MonoBehaviour
{

	// Use this for initialization
	public virtual void Start()
	{
	}
}
