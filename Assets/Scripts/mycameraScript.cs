/*
 * Holds target, sphere prefab, level name and camera fields but has no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class mycameraScript : MonoBehaviour
{
	
	public GameObject atarget;
	
	private Transform ctarget;
	
	public GameObject goSphere;
	
	private string thisLevel;
	
	private Transform thisCamera;

    public virtual void Main() { }
}
