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
		LevelSettings settings2 = (LevelSettings)settingsobj.GetComponent(typeof(LevelSettings));
		SceneType currentScene = settings2.sceneType;
		if(currentScene == SceneType.NAVIGATION) hideButton(); else{
			switch(currentScene)
			{
				case SceneType.LEVEL: break;
				case SceneType.INTRO: hideButton(); break;
				case SceneType.SELECT: hideButton(); break;
			}
		}
		
		if(settings2.forceShowInstructions) doAction();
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
					GameObject difObj = Instantiate(Resources.Load("gamecomponents/_GameInstructions_Asset_MAC")) as GameObject;
					isolationobj = GameObject.Find("TutorialCameraSwitch");
				}
				isolation = isolationobj.GetComponent("ToggleIsolation")as ToggleIsolation;
			}
			isolation.startSequence();	
		}
	}
	
	public override void restartLevel()
	{
		string LevelNumber = Application.loadedLevelName;
		GameObject settingsobj = GameObject.Find("SceneHopper");
		if(settingsobj != null) 	settingsobj.SendMessage("QueueNextScene",LevelNumber); else Application.LoadLevel(Application.loadedLevelName);
	}
}
