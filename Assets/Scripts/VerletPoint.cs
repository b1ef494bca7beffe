/*
 * Point for Verlet integration. Velocity is never stored; it is the difference between the current
 * and previous position, and update adds it once per step.
 */
using UnityEngine;

public class VerletPoint
{
	protected float	   _x;
	protected float	   _y;
	protected float	   _oldX;
	protected float	   _oldY;

	public bool mobileX = true;
	public bool mobileY = true;

	public VerletPoint()
	{
		_x = 0;
		_y = 0;
		setPosition(_x,_y);
	}

	public VerletPoint(float x, float y)
	{
		setPosition(x,y);
	}
	
	public void setPosition(float x, float y)
	{
		_x = _oldX = x;
		_y = _oldY = y;
	}
	
	public virtual void update()
	{
		if(mobileX)
		{
			float swap_val = x;
			x = x + velocityX;
			_oldX = swap_val;
		}
		if(mobileY)
		{
			float swap_val = y;
			y = y + velocityY;
			_oldY = swap_val;
		}
	}
	
	public float  x
	{
		get { return _x; }	
		set { 	_x = value;
				// On a fixed axis, the old position follows the new one, so that axis's velocity
				// stays zero.
				if(!mobileX)
				{
					_oldX = value;
				}
		}	
	}
	
	public float  y
	{
		get { return _y; }	
		set { 	_y = value;
				if(!mobileY)
				{
					_oldY = value;
				}
		}	
	}

	public float velocityX
	{
		get { return _x - _oldX; }	
		// Velocity is set by moving the old position; for example, x 5 with velocity 2 leaves old
		// x at 3.
		set { _oldX = _x - value; }	
	}
	public float velocityY
	{
		get { return _y - _oldY; }	
		set { _oldY = _y - value; }	
	}
}
