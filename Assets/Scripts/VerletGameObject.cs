/*
 * Verlet point that copies its 2D position onto a GameObject's transform. It scales the position
 * by scaleFact and maps x and y onto the axes chosen by orientation, with the remaining axis held
 * at _flatPlane.
 */
using UnityEngine;

public class VerletGameObject : VerletPoint
{
	public enum Orientation {XY,XZ,ZY}

	private GameObject				_go;
	private Transform				_trans;
	private float					_scaleFact = 1;
	private float					_flatPlane;

	public Orientation orientation;

	// constructor
	public VerletGameObject(float x, float y)
	{
		setPosition(x,y);
	}

	public GameObject go
	{
		get { return _go; }	
		set { _go = value;
			  // The transform is cached only here, so the object must be assigned through this
			  // property.
			  _trans = _go.transform; }
	}

	public float scaleFact
	{
		get { return _scaleFact; }	
		set { _scaleFact = value; }	
	}
	
	public override void update()
	{
		if(_go)
		{
			Vector3 pos = new Vector3(0,0,0);
			switch(orientation)
			{
			case Orientation.XY:
				pos.x = x * _scaleFact;
				pos.y = y * _scaleFact;
				pos.z = _flatPlane;
				break;
				
			case Orientation.XZ:
				pos.x = x * _scaleFact;
				pos.y = _flatPlane;
				pos.z = y * _scaleFact;
				break;
				
			case Orientation.ZY:
				pos.x = _flatPlane;
				pos.y = y * _scaleFact;
				pos.z = x * _scaleFact;
				break;
			}
			_trans.position = pos;
		}
		// The transform gets the position before this step's integration, so it trails the
		// simulation by one step.
		base.update();
	}
}
