/*
 * Scrolls each material's main texture by its matching displace rate per second and keeps each
 * offset wrapped near 0 to 1. It runs only when all three arrays have the same length.
 */
using System;
using UnityEngine;

[Serializable]
public class MaterialOffsetController : MonoBehaviour {

	public Material[] materials;
	public Vector2[] displace;
	public Vector2[] offset;
	private bool isActive = false;

	public virtual void Start(){
		if(materials.Length == displace.Length && materials.Length == offset.Length){
			isActive = true;
		}else{
			print("OFFSET CONTROLLER NOT CONFIGURED PROPERLY");

		}
	}

	public virtual void Update () {
		if(isActive){
			for(int i = 0; i<materials.Length; i++){
				offset[i] = offset[i] + Time.deltaTime * displace[i];
				// Each axis wraps once per frame: 1.3 becomes 0.3 and -0.2 becomes 0.8.
				offset[i].x = (offset[i].x  <=1)? offset[i].x: offset[i].x -1;
				offset[i].x = (offset[i].x  >=0)? offset[i].x: offset[i].x +1;
				offset[i].y = (offset[i].y  <=1)? offset[i].y: offset[i].y -1;
				offset[i].y = (offset[i].y  >=0)? offset[i].y: offset[i].y +1;
				materials[i].mainTextureOffset = offset[i];
			}
		}
	}
}
