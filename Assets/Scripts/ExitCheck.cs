using UnityEngine;
using System.Collections;

[System.Serializable]
public class ExitCheck : MonoBehaviour
{
	public float showSplashTimeout = 2.2f;
	bool allowQuitting = false ;
	
	public virtual void Update(){
		if( Input.GetKey( KeyCode.I)) {
			Debug.Log("exit");
			Application.Quit();
		}
		else if( Input.GetKey( "escape")) { 
			Debug.Log("exit");
			Application.Quit();	
		}
	}
	
	public virtual void OnApplicationQuit() {
		// If statement to avoid infinite loop on the final splash screen.
		if(Application.loadedLevelName.ToLower() != "finalsplash")
			this.StartCoroutine("DelayedQuit");
		
	    // Until DelayedQuit sets allowQuitting after the splash wait, every quit request is
	    // cancelled; its own second Quit call then goes through.
	    if (!allowQuitting)
	        Application.CancelQuit();
	}
 
	public virtual IEnumerator DelayedQuit() {
		Application.LoadLevel("finalsplash");
		yield return new WaitForSeconds(showSplashTimeout);
	    allowQuitting = true;
	    Application.Quit();
	}
	
}
