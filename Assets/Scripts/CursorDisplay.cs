/*
 * Draws its own cursor image at the mouse every GUI pass while the system cursor stays hidden.
 * showHand and showArrow pick the image to draw and how far it is shifted from the mouse point.
 */
using UnityEngine;

[System.Serializable]
public class CursorDisplay : MonoBehaviour
{
	public Texture2D cursor;
	public Texture2D link;
	public Texture2D normal;
	private float xloc;
	private float yloc;
	
    public virtual void Start ()
    {
        // Keeps this cursor object alive across scene loads.
        DontDestroyOnLoad (this);
        showArrow ();
    }
    
    public virtual void showHand(){
        Screen.showCursor = false;
        cursor = link;
        xloc = 30;
        yloc = 10;
    }
    
    public virtual void showArrow(){
        Screen.showCursor = false;
        cursor = normal;
        xloc = 32;
        yloc = 32;
    }
    
    public virtual void OnGUI() {
        // Mouse y counts up from the screen bottom and GUI y counts down from the top, so y is
        // Screen.height minus it. With the arrow, the 100x100 label's corner sits 32 px left of
        // and above the pointer.
        GUI.Label (new Rect (Input.mousePosition.x - xloc, Screen.height - Input.mousePosition.y - yloc, 100, 100), cursor);
    }
}
