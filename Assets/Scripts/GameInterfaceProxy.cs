/*
 * At Start, loads a prefab from Resources, parents the instance under this object, then posts
 * "OnResourceLoaded" with "interface" once the instance is in place.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
	public class GameInterfaceProxy : MonoBehaviour
	{
		public string prefabName;

		public GameInterfaceProxy()
		{
			prefabName = "gamecomponents/_GameInstructions_Asset";
		}

		public virtual void Start()
		{
			LoadObjects();
		}

		public virtual void LoadObjects()
		{
			string prefName = prefabName;
			DisplayQuality quality = QualityController.DefaultController().getQuality();
			if (quality == DisplayQuality.LOW)
			{
			}
			// "_MAC" is appended at every quality level, so the default path becomes
			// "gamecomponents/_GameInstructions_Asset_MAC".
			prefName += "_MAC";
			Debug.Log("start interface load");
			GameObject interfaceObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefName));
			interfaceObject.transform.parent = transform;
			NotificationCenter.DefaultCenter().PostNotification(gameObject, "OnResourceLoaded", "interface");
		}

		public virtual void Main()
		{
		}
	}
