using UnityEngine;

[AddComponentMenu("Scripts/EtcListener")]
public class EtcListener : MonoBehaviour {
	
	public void listenToAlert () {
		
	}
	public void AlertTouched(string buttonTitle){
		// Only an exact, case-sensitive "OK" logs; any other title, null included, does nothing.
		if(buttonTitle == "OK"){
			Debug.Log("wipeStars");
		}
	}
}
