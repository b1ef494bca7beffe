/*
 * Distance constraint between two Verlet points. Each update measures their separation and, when
 * it falls outside the min/max range, pushes the points together or apart by a fraction set by
 * rigidity. A negative minimum takes the current separation instead. The maximum is raised to at
 * least the minimum. The correction is split between the two points, or doubled when either point
 * is fixed on an axis.
 */
using UnityEngine;

public class VerletConnection
{
	private VerletPoint 	_point1;
	private VerletPoint 	_point2;
	private float			_minDistance;
	private float			_maxDistance;
	private bool			_keepAngle = false;
	private float			_angle;
	private float			_rigidity = 0.5f;

	public VerletConnection()
	{
	}

	public VerletConnection(VerletPoint point1,VerletPoint point2,float minD,float maxD)
	{
		_point1 = point1;
		_point2 = point2;
		
		if(minD >= 0)
		{
			_minDistance = minD;
		}
		else
		{
			_minDistance = Mathf.Sqrt((point2.x - point1.x)*(point2.x - point1.x)+(point2.y - point1.y)*(point2.y - point1.y));
		}
		
		if(maxD >= _minDistance)
		{
			_maxDistance = maxD;
		}
		else
		{
			_maxDistance = _minDistance;
		}
		
		if(_keepAngle)
		{
			_angle = Mathf.Atan2(point2.y - point1.y,point2.x - point1.x);
		}
	}

	public void setMaxMin(float minD,float maxD)
	{
		if(minD >= 0)
		{
			_minDistance = minD;
		}
		else
		{
			_minDistance = Mathf.Sqrt((_point2.x - _point1.x)*(_point2.x - _point1.x)+(_point2.y - _point1.y)*(_point2.y - _point1.y));
		}
		
		if(maxD >= _minDistance)
		{
			_maxDistance = maxD;
		}
		else
		{
			_maxDistance = _minDistance;
		}
	}
	
	public float rigidity
	{
		get { return _rigidity; }	
		set { _rigidity = value; }	
	}
	
	public bool keepAngle
	{
		get { return _keepAngle; }	
		set
		{
			_keepAngle = value;
			if(_keepAngle)
			{
				_angle = Mathf.Atan2(_point2.y - _point1.y,_point2.x - _point1.x);
			}
		}	
	}
	
	public void update()
	{
		float px1 = _point1.x;
		float px2 = _point2.x;
		float py1 = _point1.y;
		float py2 = _point2.y;
		
		float dx = px2 - px1;
		float dy = py2 - py1;
		float dd = Mathf.Sqrt(dx * dx + dy * dy);
		
		// rotation
		float a = Mathf.Atan2(dy,dx);
		
		// frozen angle
		float f;
		if((_keepAngle) && (a != _angle))
		{
			// When the angle differs from the stored one, f is negative, so the points are pulled
			// toward each other.
			f = -(_minDistance + dd) / dd * 0.75f;
		}
		
		// normal distance
		else if(dd <= _minDistance)
		{
			// Example: min 4, dd 2 and rigidity 0.5 give f 0.5, so each point moves half of dx and
			// dy outward and the separation becomes exactly 4.
			f = (_minDistance - dd) / dd * _rigidity;
		}
		else if(dd >= _maxDistance)
		{
			f = (_maxDistance - dd) / dd * _rigidity;
		}
		else
		{
			// draw
			draw();			
			return;
		}

		float f_x = f * dx;
		float f_y = f * dy;

		// If either point is fixed on an axis, the mobile point takes the whole correction instead
		// of half.
		if(!_point1.mobileX || !_point2.mobileX)
		{
			f_x *= 2;
		}
		if(!_point1.mobileY || !_point2.mobileY)
		{
			f_y *= 2;
		}
		
		if(_point1.mobileX)
		{
			_point1.x -= f_x;
		}
		if(_point1.mobileY)
		{
			_point1.y -= f_y;
		}
		
		if(_point2.mobileX)
		{
			_point2.x += f_x;
		}		
		if(_point2.mobileY)
		{
			_point2.y += f_y;
		}
		
		// draw
		draw();
	}
	
	private void draw()
	{
	}
}
