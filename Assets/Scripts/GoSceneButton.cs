/*
 * A rollover button that changes scene on its first action only. It asks an object named
 * "SceneHopper" to queue the scene, or loads the scene itself when no such object exists.
 */
using UnityEngine;

[System.Serializable]
public class GoSceneButton : RollOverButton
{
	public string destinationScene = "navigation_MAC";
	
	bool isUsed =false;
	
	public override void doAction ()
	{
		if(!isUsed)
		{
            base.doAction ();
			// Setting the flag before GoScene means later actions never queue or load the scene
			// again.
			isUsed = true;
			GoScene();
		}
	}
	
    public override void GoScene ()
	{
		GameObject sceneHopper = GameObject.Find("SceneHopper");
		if(sceneHopper != null){
			sceneHopper.SendMessage("QueueNextScene",destinationScene);
		}else{
			Application.LoadLevel(destinationScene);	
		}
    }
}
