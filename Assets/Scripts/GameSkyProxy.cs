/*
 * At Start, loads a sky prefab from Resources, choosing a lighter variant at low quality, parents
 * it under this object and posts "OnResourceLoaded" with "sky".
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
	public class GameSkyProxy : MonoBehaviour
	{
		public string prefabName;

		public GameSkyProxy()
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
				// Only LOW quality adds the suffix, e.g. the default path becomes
				// "gamecomponents/_GameInstructions_Asset_low".
				prefName += "_low";
			}
			GameObject instance = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefName));
			instance.transform.parent = transform;
			NotificationCenter.DefaultCenter().PostNotification(gameObject, "OnResourceLoaded", "sky");
			Debug.Log("end sky load post");
		}

		public virtual void Main()
		{
		}
	}
