/*
 * Survives scene loads and, a tenth of a second after Start, moves on to the destination scene. It
 * hands the scene name to a SceneHopper object so that object can queue the change, or loads the
 * scene directly when no such object exists. Start also asks EnvironmentCenter to set up the
 * environment.
 */
using System;
using UnityEngine;

    [Serializable]
    public class MainPersistent : MonoBehaviour
    {
        public static bool usingGC;
        public String destination = "FirstScreenMainGame";
        public String rateId = "YOUR_APP_STORE_ID";

        public virtual void goMain () {
            String levelToLoad = destination;
            GameObject door =  GameObject.Find("SceneHopper");
             if(door != null)
                 door.SendMessage("QueueNextScene",levelToLoad);
             else
                 Application.LoadLevel(destination);
        }
        
        public virtual void Start () {
            DontDestroyOnLoad(this);
            int antiAlias = QualityController.DefaultController().getAntialiasing();
            Invoke("goMain",0.1F);

            EnvironmentCenter.DefaultCenter().setUpEnvironment();
        }
	}
