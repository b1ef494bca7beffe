using UnityEngine;

//script to turn off smooth sphere collisions for all mesh colliders in the children.
[System.Serializable]
public class forceSphereCollisionOn : MonoBehaviour {
	public virtual void Start (){
		// Without the inactive flag, disabled children keep their setting.
		Collider[] ges = (Collider[])GetComponentsInChildren(typeof(MeshCollider));
		for (int i = 0; i < ges.Length; i++){
			MeshCollider ge = ges[i] as MeshCollider;
			ge.smoothSphereCollisions=false;
		}
	}
}
