/*
 * At Start, loads a prefab from Resources, parents the instance under this object, then posts
 * "OnResourceLoaded" with "title" once the instance is in place.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
	public class GameTitleButtonsProxy : MonoBehaviour
	{
		public string prefabName;

		public GameTitleButtonsProxy()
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
			GameObject titleButtons = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefName));
			titleButtons.transform.parent = transform;
			NotificationCenter.DefaultCenter().PostNotification(gameObject, "OnResourceLoaded", "title");
			Debug.Log("end title buttons load post");
		}

		public virtual void Main()
		{
		}
	}
