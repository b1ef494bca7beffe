/*
 * Loads the prefab named by prefabName from Resources, parents it under this object and posts
 * "OnResourceLoaded" with "instructions". Start is empty, so LoadObjects runs only when other code
 * calls it.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
	public class GameInstructionsProxy : MonoBehaviour
	{
		public string prefabName;

		public GameInstructionsProxy()
		{
			prefabName = "gamecomponents/_GameInstructions_Asset";
		}

		public virtual void Start()
		{
		}

		public virtual void LoadObjects()
		{
			DisplayQuality quality = QualityController.DefaultController().getQuality();
			if (quality == DisplayQuality.LOW)
			{
			}
			GameObject instance = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefabName));
			instance.transform.parent = transform;
			NotificationCenter.DefaultCenter().PostNotification(gameObject, "OnResourceLoaded", "instructions");
		}

		public virtual void Main()
		{
		}
	}
