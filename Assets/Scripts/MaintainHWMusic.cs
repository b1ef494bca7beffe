using UnityEngine;

//keeps the music position when the application is paused and resumed
public class MaintainHWMusic : MonoBehaviour
{
	public AudioSource myMusic;
	float currentMusicTime;
	
	public virtual void OnApplicationPause(bool paused)
	{
		if(paused)
		{		
			if(myMusic.clip != null) currentMusicTime = myMusic.time;
		}else{
			if(myMusic.clip != null)
			{
				myMusic.Play ();
				myMusic.time = currentMusicTime;
			}
		}
	}
}
