/*
 * Scene base class: Awake looks up the object named _MainCamera, and Start runs StartPostLoad and
 * then StartGameReady, which posts OnStartGameReady so observers that registered in their Awake
 * can set up.
 */
using UnityEngine;

//Base of a scene's engine: finds the main camera and starts the scene's objects.
[System.Serializable]
public class InteractiveScene : MonoBehaviour
{
    public Transform mainCamera;

    public virtual void Awake()
    {
        GameObject cameraObject = GameObject.Find("_MainCamera");
        if (cameraObject != null)
        {
            // mainCamera stays null when no such object exists.
            mainCamera = cameraObject.transform;
        }
    }

    public virtual void Start()
    {
        StartPostLoad();
        StartGameReady();
    }

    public virtual void StartPostLoad()
    {
    }

    public virtual void StartGameReady()
    {
        NotificationCenter.DefaultCenter().PostNotification(gameObject, "OnStartGameReady");
    }

    public virtual void Update()
    {
    }

    public virtual void FixedUpdate()
    {
    }

    public virtual void LateUpdate()
    {
    }
}
