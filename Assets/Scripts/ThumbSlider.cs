using UnityEngine;
using System.Collections;

//this component is a sample of how one could use the interactivegameobject in a game
//this is the input for the main background.  just drop it in a scene and it should work
[System.Serializable]
public class ThumbSlider : InteractiveGameObject
{
	Transform rotationTarget;
	float dragX;
	Quaternion captureRotation;
	
	LevelSettings levelSettings;
	Vector3 displacement; // point in first level
	
	//this is the working main rotation
	public float viewRotation;
	
	//this is what the value was last user touch 
	float lastRotation;
	
	//this is the settings used to limit the swing of the rotation
	bool useLimit;
	
	//this is the angle in degrees that the thumb wheel is allowed to swing if the limit is set to true
	float limitAngle = 10;
	
	//in pixels how much does it take to rotate a full 360 degress at minimum
	float screenDragWidth = 640;
	
	SpinStyle spinStyle = SpinStyle.ROTATE_X;
	
	int slideItem;
	int slideItemMax = 4;
	float slideItemDist = 22;
	
	bool isSliding;
	float currentSlideLoc;
	
	float screenFactor = 1;
	
	bool hasNavResponsibility;
	NavigationController navController;
	
	bool isStarted;
	
	public virtual void Awake(){}
	
	public override void Start(){init();}
	
	public virtual void init()
	{
		// init runs once, whether Start or setNavigationControl calls it first; base.Start is
		// called from here for the same reason.
		if(isStarted == false)
		{
			print("the screen width is "+Screen.width);
			// Scales pixel drags to a 640-wide screen: 0.5 on a screen 1280 wide.
			screenFactor = 640f/Screen.width;
			
			GameObject settingsobj;
			settingsobj = GameObject.Find("_Settings");
			// A _Settings object with a LevelSettings must exist.
			levelSettings = (LevelSettings)settingsobj.GetComponent(typeof(LevelSettings));
			
			//set the spin style
			if(levelSettings.forceSpinStyle == false)
			{
				switch(levelSettings.sceneType)
				{
					case SceneType.NAVIGATION: spinStyle = SpinStyle.SLIDE_X; break;
					case SceneType.LEVEL: spinStyle = SpinStyle.ROTATE_X; break;
					case SceneType.INTRO: spinStyle = SpinStyle.NONE; break;
					case SceneType.SELECT: spinStyle = SpinStyle.ROTATE_X; break;
				}
				
			}else{
				// this will be forced by the project most likely
				spinStyle = levelSettings.spinStyle;
			}
			print("init spin "+spinStyle);
			
			//lift this so there is nor rotation control when the camera is elsewhere like in the game over screen
			Vector3 liftedPosition = transform.position;
			liftedPosition.y = transform.position.y - 100;
			transform.position = liftedPosition;

			useLimit = levelSettings.limitRotation;
			limitAngle = levelSettings.limitAngle;
			rotationTarget = levelSettings.getCameraTransform();
			Debug.Log("rotation Target "+rotationTarget);
			// The camera's offset from the view location. Rotations spin this offset about the Y
			// axis.
			displacement = -levelSettings.getViewLocation() + rotationTarget.position;
			
			captureRotation = rotationTarget.rotation;
			
			base.Start();
			isStarted = true;
			
		}
	}
	
	public virtual void setNavigationControl(GameObject nav)
	{
		init();
		hasNavResponsibility = true;
		navController = nav.GetComponent(typeof(NavigationController)) as NavigationController;
		// Without a NavigationController, finishTouch doesn't report the chosen view.
		if(navController == null)hasNavResponsibility = false;
	}
	
	public virtual void setSpinStyle(SpinStyle spin)
	{
		spinStyle = spin;
	}
	
	//the initial touch
	public override void onBeginTouch(InteractionObject  io)
	{
		dragX = io.evt.position.x;
		// rotateX adds the whole drag since this touch to this snapshot; slideX instead moves from
		// dragX event by event.
		lastRotation = viewRotation;
	}
	
	//what to do on move
	public virtual void updateRotation(InteractionObject io)
	{
		
		switch(spinStyle)
		{
			case SpinStyle.ROTATE_X:rotateX(io); break;
			// ROTATE_XY moves like ROTATE_X; NONE does nothing.
			case SpinStyle.ROTATE_XY:rotateX(io); break;
			case SpinStyle.SLIDE_X:slideX(io); break;
		}
	}
	
	public virtual void slideX(InteractionObject io)
	{
		// Stops a running snap so the finger takes over.
		if(isSliding) iTween.Stop(rotationTarget.gameObject);
		// On a 640 screen, a 100 px drag gives dragDelta 150, moving 150/25*1.5 = 9 units.
		float dragDelta = 1.5f*(-dragX + io.evt.position.x)*screenFactor;
		
		float newX = rotationTarget.position.x + (dragDelta/25)*1*1.5f;
		
		// Clamps x to [-slideItemMax*dist - 0.3*dist, 0.3*dist]: [-94.6, 6.6] with 4 and 22.
		newX = (newX>slideItemDist*.3f)?slideItemDist*.3f:newX;
		newX = (newX<(-slideItemMax*slideItemDist-slideItemDist*.3f))?((-slideItemMax)*slideItemDist-slideItemDist*.3f):newX;
		
		rotationTarget.position = new Vector3(newX,rotationTarget.position.y,rotationTarget.position.z);

		dragX = io.evt.position.x;
	}
	
	/// <summary>
	/// i is 1-based: item i sits at x = -(i-1)*22, reached at 22 units per second.
	/// </summary>
	public virtual void forceSlideX(int i)
	{
		int mover = (i-1);
		float moveAmount = -rotationTarget.position.x - (mover)*slideItemDist;
		moveAmount = (moveAmount<0)?-moveAmount:moveAmount;
		if(rotationTarget != null)
		{
			isSliding = true;
			iTween.MoveTo(rotationTarget.gameObject, (new Hashtable(){{"x",0-mover*slideItemDist},{"time",moveAmount/22}}));
		}else{
			Debug.Log("rotation Target "+rotationTarget);
		}
	}
	
	//what to do when the touch is finished
	public virtual void finishTouch(InteractionObject io)
	{
		switch(spinStyle)
		{
			case SpinStyle.ROTATE_X:return;
			case SpinStyle.ROTATE_XY:return;
			case SpinStyle.SLIDE_X:
				//need to round this to the next unit here
				int newSlideItem = (int)Mathf.Round(rotationTarget.position.x / slideItemDist);
				newSlideItem = 0-newSlideItem; // if we are in a round system use this
				newSlideItem = (newSlideItem>=0)? (newSlideItem>slideItemMax)?slideItemMax:newSlideItem : 0;
					
					
				if(hasNavResponsibility)navController.setCurrentView(newSlideItem+1);
				
				//need to determine the slidetime
				float moveAmount = -rotationTarget.position.x - (newSlideItem)*slideItemDist;
				moveAmount = (moveAmount<0)?-moveAmount:moveAmount;
				
				isSliding = true;
				iTween.MoveTo(rotationTarget.gameObject, (new Hashtable(){{"x",0-newSlideItem*slideItemDist},{"time",moveAmount/16}}));
				
			return;
			case SpinStyle.NONE: return;
		}
	}
	
	public virtual void endSlide(){isSliding=false;}

	public virtual void Update()
	{
		switch(spinStyle)
		{
			case SpinStyle.ROTATE_X:
				// Keys turn 80 degrees per second, through the same clamp and wrap as dragging.
				if(Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))addXRotate(80*Time.deltaTime);
				if(Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))addXRotate(-80*Time.deltaTime);
			break;
			
			case SpinStyle.SLIDE_X:
			break;
		}
	}
	
	/// <summary>
	/// Sets an absolute angle with no limit or wrap.
	/// </summary>
	public virtual void forceXRotate(float deg)
	{
		viewRotation = deg;
		Vector3 viewLocation = levelSettings.getViewLocation();//view location
		Vector3 rotatedDisplacement = Quaternion.AngleAxis(viewRotation, new Vector3(0,1,0))*displacement;
		rotationTarget.position = viewLocation + rotatedDisplacement;

		rotationTarget.rotation = Quaternion.AngleAxis(viewRotation, new Vector3(0,1,0))*captureRotation;
	}
	
	public virtual void addXRotate(float deg)
	{
		lastRotation = viewRotation;
		if(useLimit)
		{
			viewRotation = lastRotation + deg;
			viewRotation=(viewRotation<-limitAngle)?-limitAngle:viewRotation;
			viewRotation=(viewRotation>limitAngle)?limitAngle:viewRotation;
		}else {
			viewRotation = lastRotation + deg ;
			
		}
		// One wrap per call keeps small steps inside ±360: 365 becomes 5.
		if(viewRotation>360)viewRotation-=360;
		if(viewRotation<-360)viewRotation+=360;
		
		//calculate how the camera shoule be located
		Vector3 viewLocation = levelSettings.getViewLocation();//view location
		Vector3 rotatedDisplacement = Quaternion.AngleAxis(viewRotation, new Vector3(0,1,0))*displacement;
		rotationTarget.position = viewLocation + rotatedDisplacement;
		rotationTarget.rotation = Quaternion.AngleAxis(viewRotation, new Vector3(0,1,0))*captureRotation;
		
	}
	
	public virtual void rotateX(InteractionObject io)
	{
		float dragDelta = -dragX + io.evt.position.x;
		float currentRotation;
		float aspect = (float)Screen.width/Screen.height;
		if(useLimit)
		{
			
			// With the limit, a drag across the full width turns aspect*2*limitAngle degrees: 35.6
			// at 16:9 with limit 10, so the clamp soon applies. Without it, a full width turns
			// aspect*520.
			currentRotation = aspect * (limitAngle*2/Screen.width) * dragDelta;
			viewRotation = lastRotation + currentRotation;
			viewRotation=(viewRotation<-limitAngle)?-limitAngle:viewRotation;
			viewRotation=(viewRotation>limitAngle)?limitAngle:viewRotation;
		}else {
			
			currentRotation = aspect * (520f/Screen.width)*dragDelta;
			viewRotation = lastRotation + currentRotation;
		}
		
		if(viewRotation>360)viewRotation-=360;
		if(viewRotation<-360)viewRotation+=360;
		
		Vector3 viewLocation = levelSettings.getViewLocation();//view location
		Vector3 rotatedDisplacement = Quaternion.AngleAxis(viewRotation, new Vector3(0,1,0))*displacement;
		rotationTarget.position = viewLocation + rotatedDisplacement;
		rotationTarget.rotation = Quaternion.AngleAxis(viewRotation, new Vector3(0,1,0))*captureRotation;
	}
	
	public override void onMoveTouch(InteractionObject io)
	{
		updateRotation(io);//checks the context and does the appropriate move
	}
	
	public override void onStationaryTouch(InteractionObject io)
	{
		updateRotation(io);
	}
	
	public override void onEndTouch(InteractionObject io)
	{
		// Applies the final move before snapping; cancel does the same.
		updateRotation(io);
		finishTouch(io);
	}
	
	public override void onCancelTouch(InteractionObject io)
	{
		updateRotation(io);
		finishTouch(io);
	}
}
