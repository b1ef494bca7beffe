using UnityEngine;

//This camera generates the paralax on the main background since this is a unity 3.4 game
//all the components are compiled down into one camera render texture, making it more webplayer friendly
[System.Serializable]
public class SkyCamera : MonoBehaviour
{
	public Transform bgCamera;
	public Transform skyRotation;
	Transform mainCamera;
	public Material[] materials;
	public Vector2[] displace;
	public Vector2[] offset;
	float rot;
	public float wind = 1;
	public bool bgUseWind = true;
	public float bgWindScale;
	public ThumbSlider thumbSlider;
	float lastDisp;
	
	Component[] paralaxList;
	
	float displaceShift;
	
	bool setFirst;
	
	public GameObject bgPlane;
	
	public void Awake()
	{
		if(bgPlane == null) bgPlane = GameObject.Find("bgPlane");
		GameObject r = (GameObject)Instantiate(bgPlane, bgPlane.transform.position+new Vector3(-100,0,0),bgPlane.transform.rotation);
		GameObject l = (GameObject)Instantiate(bgPlane, bgPlane.transform.position+new Vector3(100,0,0),bgPlane.transform.rotation);
		
		NotificationCenter.DefaultCenter().AddObserver(gameObject, "OnStartGameReady");
		for(var i = 0; i < materials.Length; i++)
		{
			offset[i] += Time.deltaTime * displace[i];
			// Same wrap as in updateSkyCamera, applied once at load.
			offset[i].x = (offset[i].x<=1)?offset[i].x:offset[i].x-1;
			offset[i].x = (offset[i].x>=0)?offset[i].x:offset[i].x+1;
			offset[i].y = (offset[i].y<=1)?offset[i].y:offset[i].y-1;
			offset[i].y = (offset[i].y>=0)?offset[i].y:offset[i].y+1;
			
			Vector2 who = offset[i];
			materials[i].mainTextureOffset = who;
		}
	}
	
	public virtual void OnStartGameReady()
	{
		GameObject mInstance;
	
		mInstance = GameObject.Find("_MainCamera");
		mainCamera = mInstance.transform;
		//only default if all else fails
		if(skyRotation == null)skyRotation = bgCamera;
		if(thumbSlider == null)
		{
			GameObject tsObj = GameObject.Find("ThumbSliderObject");
			if(tsObj != null)
			{
				thumbSlider = tsObj.GetComponent(typeof(ThumbSlider)) as ThumbSlider;
			}
		}
		
		//So each project needs to have these set up.  Essentially a set of group objects that keep track of itself
		paralaxList = gameObject.GetComponentsInChildren(typeof(ParalaxObject), true);
	}
	
	public virtual void setMainCamera(Transform cam)
	{
		mainCamera = cam;
	}
	
	//the whole idea here is to have a background set behind the actual UI
	//that can be animated and an object which you can determine the change on from
	//the main view
	public virtual void updateSkyCamera()
	{
		//wind is rate
		rot += (wind*Time.deltaTime);
		// One subtraction keeps rot within 360 while a frame adds less than 360.
		rot = rot<=360?rot:rot-360;
		
		/////hack to support different UV's in the shifting////////
		
		//this is used to sync the main background with the main character when they
		//are both goign at disparaging speeds because one is locked for optimization
		float disp = 0;
		
		if(thumbSlider != null)
		{
			
			// disp is in turns: viewRotation 90 without wind gives 0.25, which the x4 below makes
			// an offset shift of 1.0.
			if(bgUseWind)disp = (rot*bgWindScale+thumbSlider.viewRotation)/360; else disp = (thumbSlider.viewRotation/360);
		}else{
			
			if(bgUseWind)disp = rot*bgWindScale/360;
			
		}

		for(var i = 0; i < materials.Length; i++)
		{
			offset[i] += Time.deltaTime * displace[i];
			// Each wrap adds or subtracts 1 once, so components stay in [0, 1] for steps under one
			// unit: 1.02 becomes 0.02, -0.03 becomes 0.97.
			offset[i].x = (offset[i].x<=1)?offset[i].x:offset[i].x-1;
			offset[i].x = (offset[i].x>=0)?offset[i].x:offset[i].x+1;
			offset[i].y = (offset[i].y<=1)?offset[i].y:offset[i].y-1;
			offset[i].y = (offset[i].y>=0)?offset[i].y:offset[i].y+1;
			Vector2 who = offset[i];
			// disp goes into the copy only, so the stored offset keeps just the time-driven drift.
			who.x = who.x+disp*4;
			materials[i].mainTextureOffset = who;
		}
		ParalaxObject p = null;
		
		// paralaxList is null until OnStartGameReady runs, so these loops throw if called earlier.
		if(thumbSlider != null)
		{
			foreach(Component paralax in paralaxList) 
			{
				p = paralax as ParalaxObject;
				// View and wind go in as fractions of a turn; without a slider the view part is 0.
				p.updateParalax(thumbSlider.viewRotation/360,rot/360);
			}
			
		}else{
			foreach(Component paralax in paralaxList) 
			{
				p = paralax as ParalaxObject;
				p.updateParalax(0,rot/360);
			}	
		}
		
		lastDisp = disp;
	}
}
