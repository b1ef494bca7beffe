/*
 * Removes its object about t + 1 seconds after Awake, because RemoveMe is scheduled at t and then
 * destroys one second later.
 */
using UnityEngine;

[System.Serializable]
public class ExplosionSound : MonoBehaviour
{
	public float t;
	
	public ExplosionSound (): base () {
		t = 3;
	}
	
	public virtual void Awake (){
		Invoke ( "RemoveMe" , t );
	}
	
	public virtual void RemoveMe (){
		Destroy ( gameObject , 1 );
	}
	
	public virtual void Main (){
	}
}
