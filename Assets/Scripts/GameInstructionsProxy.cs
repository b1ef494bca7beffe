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
			string prefName = prefabName;
			DisplayQuality quality = QualityController.DefaultController().getQuality();
			if (quality == DisplayQuality.LOW)
			{
			}
			GameObject obj = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)Resources.Load(prefName));
			obj.transform.parent = transform;
			NotificationCenter.DefaultCenter().PostNotification((UnityEngine.Object)gameObject, "OnResourceLoaded", "instructions");
		}

		public virtual void Main()
		{
		}
	}
