/*
 * At Start, loads a prefab from Resources, parents the instance under this object, then posts
 * "OnResourceLoaded" with "nav" once the instance is in place.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
	public class GameNavButtonsProxy : MonoBehaviour
	{
		public string prefabName;

		public GameNavButtonsProxy()
		{
			prefabName = "gamecomponents/_GameInstructions_Asset";
		}

		public virtual void Start()
		{
			LoadObjects();
		}

		public virtual void LoadObjects()
		{
			Debug.Log("start sky load");
			string prefName = prefabName;
			DisplayQuality quality = QualityController.DefaultController().getQuality();
			if (quality == DisplayQuality.LOW)
			{
			}
			// "_MAC" is appended at every quality level, so a prefab with that suffix must exist
			// under Resources.
			prefName += "_MAC";
			GameObject instance = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefName));
			instance.transform.parent = transform;
			NotificationCenter.DefaultCenter().PostNotification(gameObject, "OnResourceLoaded", "nav");
			Debug.Log("end nav buttons load post");
		}

		public virtual void Main()
		{
		}
	}
