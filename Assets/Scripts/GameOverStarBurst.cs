using UnityEngine;

/// <summary>
/// Cute little script goes with star burst on the gameover background
/// just makes a puff of sparkly stars at this object's position every five seconds
/// you should be able to resize the star burst on the smaller window 
/// view or make the window the standard size before doing the puffs 
/// of stars since their birth isn't in relation to their parent
/// </summary>
public class GameOverStarBurst : MonoBehaviour
{
	public GameObject sparkle;
	
	public void Start()
	{
		makeStars();
	}
	
	public virtual void makeStars()
	{
		Instantiate(sparkle, transform.position, Quaternion.identity);
		// Reschedules itself, so one call from Start gives a puff every 5 seconds until
		// CancelInvoke or the object is destroyed.
		Invoke("makeStars",5);
	}
	
	public void Update()
	{
	}
}
