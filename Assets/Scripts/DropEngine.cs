/*
 * Drives a falling-ball scene in which tilting the device pushes a rigidbody sideways while a
 * holder and the camera scroll steadily downward. Awake strengthens world gravity, records the
 * ball's height and builds the calibration from the device's pose at that moment. Each frame,
 * Update reads the calibrated tilt into accel and lets the shelf maker recycle shelves against
 * newfollowLoc. FixedUpdate turns accel into force, and LateUpdate moves the holder and aims the
 * camera. A game-over notification queues the next scene on a SceneHopper object if one exists,
 * and loads the scene directly otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class DropEngine : InteractiveScene
{

	public ShelfMaker shelfMaker;
	
	public DropObject dropObject;
	
	public ConstantForce cf;
	
	public Transform holder;
	
	public Transform ball;
	
	public Rigidbody rb;
	
	private float fall;
	
	float newfollowLoc;
	
	private Vector3 accel;
	
	float lastBall;

	public GameObject lookTrans;

	private Matrix4x4 calibrationMatrix;
	
	
	public DropEngine()
	{
		
	}
	public virtual  void  Awake ()
	{
		fall = 2.0f;
		lookTrans = new GameObject("looktrans");
		Vector3 gravity = Physics.gravity;
		gravity.y = -60;
		Physics.gravity = gravity;
		lastBall = ball.position.y;
		calibrateAccelerometer();
		base.Awake();
		NotificationCenter.DefaultCenter().AddObserver(this.gameObject, "OnGameOver");

	}

	public virtual void OnGameOver()
	{
		Debug.Log("game over");
		
		string nextName = "GeekClassicsGameOver";

		GameObject homebase = GameObject.Find("SceneHopper");
		
		if (homebase != null)
		{
			
			homebase.SendMessage("QueueNextScene",nextName);
			
		}else
		{
			Application.LoadLevel(nextName);
		}
	}
	public virtual  void  StartPostLoad ()
	{
		base.StartPostLoad();

	}
	
	public virtual  void  StartGameReady ()
	{
		base.StartGameReady();
	}
	
	public virtual  void  Update ()
	{
		accel = processAccelerometer();
		
		shelfMaker.redraw (newfollowLoc);
		base.Update();
	}

	public virtual  void  FixedUpdate ()
	{
		var aX = accel.x;
		var aY = accel.y;
		var max = 0.4f;
		// Tilt is clamped to ±0.4 per axis, but only x drives the ball, so the largest push is 0.4
		// × mass × 160, which is 64 per unit of mass.
		aX = ((aX) > (max)?(max):(aX));
		aX = ((aX) < -max?-max:aX);
		aY = (aY) > (max) ? (max) : (aY);
		aY = (aY) < (-max) ? (-max) : (aY);
		if (rb.IsSleeping())           
			rb.WakeUp();
		rb.AddForce (-aX * rb.mass * 160, 0, 0);
		base.FixedUpdate();
		
	}

	public virtual  void  LateUpdate ()
	{
		var diff = -lastBall + ball.position.y;
		
		// newfollowLoc drops by fall units per second (fall is 2, set in Awake), so after 10 s the
		// holder sits 20 units lower.
		newfollowLoc -= fall * Time.deltaTime;
		Vector3 holderPosition = holder.position;
		holderPosition.y = newfollowLoc;
		holder.position = holderPosition;
		lastBall = ball.position.y;
		Vector3 lookPosition = lookTrans.transform.position;
		lookPosition.x = ball.position.x * 0.3f;
		lookPosition.y = mainCamera.position.y;
		
		lookPosition.z = 0;
		lookTrans.transform.position = lookPosition;
		mainCamera.LookAt(lookTrans.transform,new Vector3(0,1,0));
		base.LateUpdate();
		
	}
	public virtual Vector3 processAccelerometer()
	{
		Vector3 accel = (Input.acceleration);

		accel.Normalize();
		
		return getAccelerometer(accel);
	}

	public virtual void calibrateAccelerometer ()
	{
		Vector3 accel = Input.acceleration;
		print("deadzone :"+accel.x +" "+accel.y + " "+accel.z);
		createCalibrationMatrix(accel);
	}

	public virtual void createCalibrationMatrix(Vector3 wantedDeadZone)
	{
		Quaternion rotater;
		// Inverting this rotation maps the resting acceleration onto (0,0,-1), so the pose at
		// calibration time reads as level.
		rotater = Quaternion.FromToRotation(new Vector3(0,0,-1), wantedDeadZone);


		var normalizeMatrix = Matrix4x4.TRS (Vector3.zero, rotater, new Vector3 (1, 1, 1));
		calibrationMatrix = normalizeMatrix.inverse;
	}

	public virtual Vector3 getAccelerometer(Vector3 accelerator)
	{
		Vector3 result;
		result = calibrationMatrix.MultiplyVector(accelerator);

		return result;
	}

    public virtual void Main() { }
}
