using UnityEngine;
using System.Collections;

//helper object 
[System.Serializable]
public class PointerHelper : MonoBehaviour
{
	//the place the hand moves
	public Transform handTransform;
	public ThumbSlider viewController;
	public PeaShooter peaShooter;
	bool isInControl = true;
	
	public void Start()
	{
		//put a peashooter in the scene
		GameObject mInstance;//We’ll use this variable to create an instance
	
		mInstance = GameObject.Find("_LevelShooter");
		// Reuses a shooter already in the scene, otherwise creates one.
		if(mInstance == null)
		{
			mInstance = new GameObject("_LevelShooter");
			peaShooter = mInstance.AddComponent("PeaShooter")as PeaShooter;
		}else{
			peaShooter = mInstance.GetComponent(typeof(PeaShooter)) as PeaShooter;
		}
		
		// Shooting stays off until allowShots ends the demo moves.
		peaShooter.disableShooter();
		
		iTween.MoveTo(gameObject, new Hashtable(){{"x",-7.9f},{"time",1.3f},{"delay",1.5f}, {"oncomplete","pingPong"},{"easetype","easeOutQuad"}});
		
	}
	
	public virtual void pingPong()
	{
		iTween.MoveTo(gameObject, new Hashtable(){{"x",3.0f},{"time",1.3f},{"oncomplete","allowShots"},{"easetype","easeInQuad"},{"delay",.85f}});
	}
	
	public virtual void allowShots()
	{
		// Stops Update from driving the view before the player takes over.
		isInControl = false;
		viewController.setSpinStyle(SpinStyle.ROTATE_X);
		peaShooter.enableShooter();
		gameObject.active = false;
	}
	
	//move the rotation in relation to the object rotation
	public void Update()
	{
		if(isInControl)
		{
			//-90 degrees on x is view from top
			//3.3 is the location without rotation
			//-11.2 is the rotation left
			float newRotation = -90f*((handTransform.position.x-3.3f)/(-11.2f));
			viewController.forceXRotate(newRotation);
			
		}
	}
}
