/*
 * Saves the music position on pause and replays from it on resume, where it also adds one to the
 * stored "askRR" count if "hasOver12" is "yes".
 */
using System;
using UnityEngine;

[Serializable]
public class MaintainMusic : MonoBehaviour
{
	public AudioSource myMusic;
	private float currentMusicTime;

	public virtual void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			if (myMusic.clip != null)
			{
				currentMusicTime = myMusic.time;
			}
		}
		else
		{
			if (PlayerPrefs.GetString("hasOver12", "no") == "yes")
			{
				int askCountGet = PlayerPrefs.GetInt("askRR", 0);
				askCountGet++;
				PlayerPrefs.SetInt("askRR", askCountGet);
			}
			if (myMusic.clip != null)
			{
				myMusic.Play();
				myMusic.time = currentMusicTime;
			}
		}
	}
}
