/*
 * Drives the scene start-up and the per-frame game loop. Awake finds or creates the settings,
 * shooter and camera links. OnResourceLoaded collects load notifications until the resources this
 * scene type needs are in. StartPostLoad then wires up the interface ray casting and sky camera
 * and shows the stars, and Update waits a few frames before posting OnStartGameReady. After that,
 * each frame updates the blocks, filters touches through the ray cast managers and hands what is
 * left to the shooter.
 */
using System;
using UnityEngine;

/// <summary>
/// INTRO is 1 and the rest count up from GAME = 2, so LOSE is 6.
/// </summary>
public enum GamePlayState
{
	GAME = 2,
	DRAG_BALL,
	BALL_SHOT,
	WIN,
	LOSE,
	INTRO = 1
}

[System.Serializable]
public class MonsterBlocks : MonoBehaviour
{
	public GamePlayState gamePlayState;
	public Transform mainCamera;
	public bool syncCameras;
	public RayCastManager interfaceRayCastmanager;
	private BlockManager blockManager;
	private LevelSettings levelSettings;
	private PeaShooter peaShooter;
	private SkyCamera skyCamera;
	private SceneType sceneType;
	private RayCastManager mainRayCastManager;
	private bool useSceneRayCast;
	public GameObject fingerPop;
	private bool GameReady;
	private bool skyLoaded;
	private bool navLoaded;
	private bool uiLoaded;
	private bool instructionsLoaded;
	private bool forceStartGame;
	private int gameStartCount;

	public MonsterBlocks()
	{
		gamePlayState = GamePlayState.INTRO;
		syncCameras = true;
	}

	/// <summary>
	/// Records which resource arrived. An intro scene needs only the sky, a navigation scene needs
	/// the sky, interface and nav, and other scenes need the sky and interface. When the set is
	/// complete it runs StartPostLoad and lets Update begin the start countdown.
	/// </summary>
	public virtual void OnResourceLoaded(Notification notification)
	{
		Debug.Log("Received notification from: " + notification.sender);
		if (notification.data == null)
		{
			Debug.Log("And the data object was null!");
		}
		else
		{
			Debug.Log("And it included a data object: " + notification.data);
			string resourceName = notification.data;
			if (resourceName == "sky")
			{
				Debug.Log("sky loaded");
				this.skyLoaded = true;
			}
			else
			{
				if (resourceName == "interface")
				{
					this.uiLoaded = true;
				}
				else
				{
					if (resourceName == "instructions")
					{
						this.instructionsLoaded = true;
					}
					else
					{
						if (resourceName == "nav")
						{
							this.navLoaded = true;
						}
					}
				}
			}
		}
		Debug.Log("scene type :" + this.sceneType);
		bool needsInterface = true;
		bool needsNav = false;
		if (this.sceneType == SceneType.INTRO)
		{
			needsInterface = false;
		}
		else
		{
			if (this.sceneType == SceneType.NAVIGATION)
			{
				needsNav = true;
			}
		}
		if (!needsInterface)
		{
			Debug.Log("who needs ui");
			if (this.skyLoaded)
			{
				Debug.Log("sky loaded");
				this.StartPostLoad();
				this.forceStartGame = true;
			}
		}
		else
		{
			if (this.skyLoaded && this.uiLoaded)
			{
				if (needsNav)
				{
					Debug.Log("got nav");
					if (this.navLoaded)
					{
						this.StartPostLoad();
						this.forceStartGame = true;
					}
				}
				else
				{
					Debug.Log("who needs nav");
					this.StartPostLoad();
					this.forceStartGame = true;
				}
			}
		}
	}

	/// <summary>
	/// Called each frame from Update. The count must pass 8 first: calls 1–9 raise it from 0 to 9,
	/// and the 10th posts OnStartGameReady and switches Update over to GameUpdate.
	/// </summary>
	public virtual void StartGameReady()
	{
		if (this.gameStartCount > 8)
		{
			Debug.Log("start everything");
			NotificationCenter.DefaultCenter().PostNotification(base.gameObject, "OnStartGameReady");
			this.GameReady = true;
		}
		else
		{
			this.gameStartCount = checked(this.gameStartCount + 1);
		}
	}

	/// <summary>
	/// Must run before the loading notifications arrive, because it subscribes to OnResourceLoaded
	/// and reads sceneType, which that handler depends on.
	/// </summary>
	public virtual void Awake()
	{
		NotificationCenter.DefaultCenter().AddObserver(base.gameObject, "OnResourceLoaded");
		GameObject cameraObject = GameObject.Find("_MainCamera");
		if (cameraObject != null)
		{
			this.mainCamera = cameraObject.transform;
		}
		this.blockManager = (BlockManager)base.GetComponent(typeof(BlockManager));
		GameObject settingsObject = GameObject.Find("_Settings");
		if (settingsObject == null)
		{
			settingsObject = new GameObject("_Settings");
			this.levelSettings = (LevelSettings)settingsObject.AddComponent("LevelSettings");
		}
		else
		{
			this.levelSettings = (LevelSettings)settingsObject.GetComponent(typeof(LevelSettings));
		}
		this.sceneType = this.levelSettings.sceneType;
		GameObject shooterObject = GameObject.Find("_LevelShooter");
		if (shooterObject == null)
		{
			shooterObject = new GameObject("_LevelShooter");
			this.peaShooter = (PeaShooter)shooterObject.AddComponent("PeaShooter");
		}
		else
		{
			this.peaShooter = (PeaShooter)shooterObject.GetComponent(typeof(PeaShooter));
		}
		if (this.mainCamera != null)
		{
			this.blockManager.gunLocation = this.mainCamera.position;
			if (this.fingerPop != null)
			{
				this.peaShooter.setFingerPop(this.fingerPop);
			}
			if (this.levelSettings.useMainSceneRayCast)
			{
				this.mainRayCastManager = (RayCastManager)this.mainCamera.gameObject.AddComponent("RayCastManager");
				this.mainRayCastManager.layerMask = 1;
				this.useSceneRayCast = true;
			}
		}
	}

	public virtual void StartPostLoad()
	{
		GameObject interfaceObject = GameObject.Find("InterfaceCamera");
		if (interfaceObject == null)
		{
			interfaceObject = new GameObject("InterfaceCamera");
			this.interfaceRayCastmanager = (RayCastManager)interfaceObject.AddComponent("RayCastManager");
		}
		else
		{
			this.interfaceRayCastmanager = (RayCastManager)interfaceObject.GetComponent(typeof(RayCastManager));
		}
		// Layer mask for interface hits.
		this.interfaceRayCastmanager.layerMask = 5120;
		GameObject skyObject = GameObject.Find("_GameSkyTube");
		if (skyObject == null)
		{
			skyObject = new GameObject("_GameSkyTube");
			this.skyCamera = (SkyCamera)skyObject.AddComponent(typeof(SkyCamera));
		}
		else
		{
			this.skyCamera = (SkyCamera)skyObject.GetComponentInChildren(typeof(SkyCamera));
		}
		this.skyCamera.setMainCamera(this.mainCamera);
		if (this.levelSettings.isLevelDisplay)
		{
			this.blockManager.showStars();
		}
		else
		{
			this.blockManager.showFullStars();
		}
	}

	public virtual void Update()
	{
		if (this.GameReady)
		{
			this.GameUpdate();
		}
		else
		{
			if (this.forceStartGame)
			{
				this.StartGameReady();
			}
		}
	}

	/// <summary>
	/// Shooting is blocked after the level ends and in intro scenes. Touches go through the
	/// interface ray caster first and then the optional scene one, and each may change the array
	/// before the shooter sees it.
	/// </summary>
	public virtual void GameUpdate()
	{
		EnvironmentCenter.DefaultCenter().orientateDevice();
		bool runBlocks = true;
		bool useInterface = true;
		bool canShoot = true;
		if (this.blockManager.levelComplete)
		{
			canShoot = false;
		}
		if (this.sceneType == SceneType.INTRO)
		{
			canShoot = false;
		}
		if (runBlocks)
		{
			this.blockManager.updateBlocks();
		}
		ProxyTouch[] touches = ProxyTouchManager.DefaultManager().touches();
		if (useInterface)
		{
			touches = this.interfaceRayCastmanager.updateTouch(touches);
		}
		if (this.useSceneRayCast)
		{
			touches = this.mainRayCastManager.updateTouch(touches);
		}
		if (canShoot && touches.Length > 0)
		{
			this.peaShooter.updateShooter(touches);
		}
	}

	/// <summary>
	/// Reloads the current scene when the device's acceleration magnitude goes above 2.5, through
	/// SceneHopper if present.
	/// </summary>
	public virtual void checkShakeRestart()
	{
		if ( ! (Input.acceleration.magnitude <= 2.5f))
		{
			string loadedLevelName = Application.loadedLevelName;
			GameObject sceneHopper = GameObject.Find("SceneHopper");
			if (sceneHopper != null)
			{
				sceneHopper.SendMessage("QueueNextScene", loadedLevelName);
			}
			else
			{
				Application.LoadLevel(Application.loadedLevelName);
			}
		}
	}

	/// <summary>
	/// Keeps BlockManager.gunLocation on the camera after movement each frame, once the game has
	/// started.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (this.GameReady && this.mainCamera != null)
		{
			this.blockManager.gunLocation = this.mainCamera.position;
			this.skyCamera.updateSkyCamera();
		}
	}
    public virtual void Main()
    {
    }
}
