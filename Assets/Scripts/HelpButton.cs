/*
 * Help button: on start it calls hideButton in every scene type except LEVEL, and opens the
 * instructions at once if the level settings force them. A press finds the TutorialCameraSwitch
 * object, loading the instructions asset when it is absent, and starts its ToggleIsolation
 * sequence. restartLevel reloads the current level, through the SceneHopper when one exists.
 */
using UnityEngine;

public class HelpButton : RollOverButton
{
	bool isUsed;
	public ToggleIsolation isolation;
	
	public override void Start()
	{
		base.Start();
		GameObject settingsobj;
		settingsobj = GameObject.Find("_Settings");
		LevelSettings settings = (LevelSettings)settingsobj.GetComponent(typeof(LevelSettings));
		SceneType currentScene = settings.sceneType;
		// NAVIGATION, INTRO and SELECT all hide the button; only LEVEL keeps it.
		if(currentScene == SceneType.NAVIGATION) hideButton(); else{
			switch(currentScene)
			{
				case SceneType.LEVEL: break;
				case SceneType.INTRO: hideButton(); break;
				case SceneType.SELECT: hideButton(); break;
			}
		}
		
		if(settings.forceShowInstructions) doAction();
	}
	
	public override void doAction()
	{
		if(isUsed==false)
		{
			base.doAction();
			Debug.Log("do play button action");
			if(isolation == null)
			{

				GameObject isolationobj = GameObject.Find("TutorialCameraSwitch");
				if(isolationobj == null)
				{
					// The loaded asset must contain an object named TutorialCameraSwitch, so the
					// second Find can locate it.
					Instantiate(Resources.Load("gamecomponents/_GameInstructions_Asset_MAC"));
					isolationobj = GameObject.Find("TutorialCameraSwitch");
				}
				isolation = isolationobj.GetComponent("ToggleIsolation")as ToggleIsolation;
			}
			isolation.startSequence();	
		}
	}
	
	public override void restartLevel()
	{
		string levelName = Application.loadedLevelName;
		GameObject sceneHopper = GameObject.Find("SceneHopper");
		// SceneHopper receives the level name by message and handles the transition itself.
		if(sceneHopper != null) 	sceneHopper.SendMessage("QueueNextScene",levelName); else Application.LoadLevel(Application.loadedLevelName);
	}
}
