/*
 * Builds one level's scene in code and drives it from outside, as the host and the physics engine
 * would. Load hands Build to Host.LoadScene, which runs it while the engine is building, so Awake
 * waits until every script's fields are wired. The static fields keep the scripts and objects that
 * the driver reads or hits afterwards; they stay null until Build has run. ScreenPoint and Click
 * turn a world position into a mouse press and release. Collide sends OnCollisionEnter to a ball
 * and a block, and Drop moves a block below the floor.
 */
using UnityEngine;

// The host's part of one level: what the level's scene file would hold, built in code with its fields wired,
// and the collision that the physics engine would report.
public static class LevelScene
{
    /// <summary>
    /// The loaded level's name. It appears in Host.levels, in world 1's level list and in the
    /// LoadScene call, so all three agree on the same index and name.
    /// </summary>
    public const string Name = "scene002";
    /// <summary>
    /// Set by Build and read by the driver after the level has run; a second Load replaces each of
    /// these with the new scene's objects.
    /// </summary>
    public static BlockManager blockManager;
    public static InGameBookController book;
    public static AchievementHandler achievements;
    public static GameObject bomb;
    public static GameObject[] monsters;
    public static GameObject[] homework;

    // A scene object (a prefab's child when a parent is given) with its components.
    public static GameObject Make(string name, Vector3 position, Transform parent, params System.Type[] components)
    {
        // Components are added in the order given. Inside Build no Awake runs until LoadScene
        // ends; outside it, each script on the new object wakes as soon as it is added.
        GameObject go = new GameObject(name);
        go.transform.position = position;
        if (parent != null) go.transform.parent = parent;
        foreach (System.Type type in components) go.AddComponent(type);
        return go;
    }

    public static T Get<T>(GameObject go) where T : Component
    {
        return go.GetComponent<T>();
    }

    static AudioSource Sound(string name, Transform parent)
    {
        // Each source gets its own 0.5-second clip, so clip is never null on the sounds made here.
        AudioSource source = Make(name, Vector3.zero, parent, typeof(AudioSource)).GetComponent<AudioSource>();
        source.clip = new AudioClip { length = 0.5f };
        return source;
    }

    static TextDisplay Text(string name, Transform parent)
    {
        return Make(name, Vector3.zero, parent, typeof(TextDisplay)).GetComponent<TextDisplay>();
    }

    static RollOverButton Button(string name, Transform parent, string action)
    {
        // The MeshRenderer gives the button a renderer, and the driver reads renderer.enabled to
        // tell whether the button is shown.
        RollOverButton button = Make(name, Vector3.zero, parent, typeof(MeshRenderer), typeof(BoxCollider), typeof(RollOverButton)).GetComponent<RollOverButton>();
        button.action = action;
        return button;
    }

    // An asset GameObject (not in the scene) with its components.
    public static GameObject Prefab(string name, params System.Type[] components)
    {
        // Scripts added here get no Awake or other messages while the object stays an asset; the
        // game works with copies, such as the "ball(Clone)" the driver finds after a shot.
        GameObject prefab = Host.Prefab(name);
        foreach (System.Type type in components) prefab.AddComponent(type);
        return prefab;
    }

    static GameObject VoicePrefab()
    {
        // The four sounds become children of the voice prefab, and BlockManager gets the prefab
        // rather than the sources.
        GameObject voice = Prefab("voiceSounds", typeof(SoundDescription));
        SoundDescription description = voice.GetComponent<SoundDescription>();
        description.hitSound = Sound("hit", voice.transform);
        description.openSound = Sound("open", voice.transform);
        description.spitSound = Sound("spit", voice.transform);
        description.scareSound = Sound("scare", voice.transform);
        return voice;
    }

    static GameObject Block(string name, Vector3 position, System.Type type)
    {
        // Each block has a Rigidbody and a Collider before its script; Collide reads both of them,
        // and the driver checks rigidbody.IsSleeping.
        return Make(name, position, null, typeof(Rigidbody), typeof(BoxCollider), typeof(MeshRenderer), type);
    }

    // The level's scene: world 1, level 2, with two monsters, a bomb block and three homework blocks;
    // the resource proxies come last, so the blocks are counted when the level shows its stars.
    public static void Build()
    {
        // The list is cleared first so that a repeated Build does not add duplicate entries.
        // LoadScene takes loadedLevel from this order: MainPersistent is 0, so Name gets 5.
        Host.levels.Clear();
        Host.levels.AddRange(new[] { "MainPersistent", "FirstScreenMainGame", "navigation_MAC", "levelSelect001", "scene001", Name, "scene003" });
        // One material shared by both monsters.
        Material material = new Material();

        // Becomes LevelSettings.defaultBall below.
        GameObject ball = Prefab("ball", typeof(Rigidbody), typeof(SphereCollider));
        GameObject hitSounds = Prefab("hitSounds");
        Sound("hit1", hitSounds.transform);
        Sound("hit2", hitSounds.transform);
        // The tube and its background plane are children of the sky prefab, with the plane 200
        // units along z. The sky is registered under the same path that the sky proxy is given at
        // the end of Build.
        GameObject sky = Prefab("_GameSky");
        GameObject tube = Make("_GameSkyTube", Vector3.zero, sky.transform, typeof(SkyCamera));
        tube.GetComponent<SkyCamera>().bgPlane = Make("bgPlane", new Vector3(0, 0, 200), sky.transform);
        Host.AddResource("gamecomponents/_GameSky", sky);
        Host.AddResource("gamecomponents/_GameInterface_MAC", Prefab("_GameInterface"));

        GameObject settings = Make("_Settings", Vector3.zero, null, typeof(LevelSettings));
        LevelSettings levelSettings = settings.GetComponent<LevelSettings>();
        levelSettings.levelTitle = "Level 2";
        levelSettings.levelWorld = 1;
        levelSettings.defaultBall = ball;

        // Placed at (0, 2, -16) and tagged MainCamera, which is the tag Unity's Camera.main looks
        // for; ScreenPoint projects through it.
        GameObject mainCamera = Make("_MainCamera", new Vector3(0, 2, -16), null, typeof(Camera));
        mainCamera.tag = "MainCamera";
        levelSettings.interactiveViewTransform = mainCamera.transform;
        Make("InterfaceCamera", new Vector3(0, 0, -10), null, typeof(Camera), typeof(RayCastManager)).GetComponent<Camera>().enabled = false;
        Text("_topStarDisplay", null);

        // One object carries four engine scripts, so the GetComponent calls below all read from
        // engine.
        GameObject engine = Make("_GameEngine", Vector3.zero, null, typeof(BlockManager), typeof(MonsterBlocks), typeof(ScoreData), typeof(StartGameCenter));
        blockManager = engine.GetComponent<BlockManager>();
        blockManager.scoreData = engine.GetComponent<ScoreData>();
        blockManager.hitSounds = hitSounds;
        blockManager.voiceSounds = VoicePrefab();
        // The chirp sounds share the voice prefab.
        blockManager.chirpSounds = blockManager.voiceSounds;
        blockManager.homeWorkStar = Prefab("homeWorkStar", typeof(BadStarDisplay));
        // World 1's names hang under _GameEngine/_LevelNames in a child named "1". Name sits at
        // index 1 of its list, and scene101 follows scene003.
        GameObject levelNames = Make("_LevelNames", Vector3.zero, engine.transform);
        LevelNames world1 = Make("1", Vector3.zero, levelNames.transform, typeof(LevelNames)).GetComponent<LevelNames>();
        world1.levelNames = new[] { "scene001", Name, "scene003" };
        world1.firstOfNext = "scene101";

        // The score book's displays, buttons and sounds are children of this object; sliderHide is
        // made at the scene root instead.
        GameObject bookObject = Make("level_book_PRE", Vector3.zero, null, typeof(InGameBookController));
        book = bookObject.GetComponent<InGameBookController>();
        book.titleDisplay = Text("title", bookObject.transform);
        book.startDisplay = Text("stars", bookObject.transform);
        book.totalStarsDisplay = Text("total", bookObject.transform);
        book.smallText1 = Text("shots", bookObject.transform);
        book.smallText2 = Text("best", bookObject.transform);
        // Both retry buttons carry the same action name, while the next button carries GoScene.
        book.tryAgainButton = Button("tryAgain", bookObject.transform, "restartLevel");
        book.replayButton = Button("replay", bookObject.transform, "restartLevel");
        book.nextButton = Button("next", bookObject.transform, "GoScene");
        book.sliderHide = Make("sliderHide", Vector3.zero, null);
        book.playSuccess = Sound("success3", bookObject.transform);
        book.playSuccess1 = Sound("success1", bookObject.transform);
        book.playSuccess2 = Sound("success2", bookObject.transform);
        book.playFail = Sound("fail", bookObject.transform);

        // The display has its own AudioSource next to the handler, and its two texts are children
        // of it.
        GameObject display = Make("AchievmentDisplay", new Vector3(0, 10, 5), null, typeof(AudioSource), typeof(AchievementHandler));
        achievements = display.GetComponent<AchievementHandler>();
        achievements.textTitle = Text("achievementTitle", display.transform);
        achievements.textName = Text("achievementName", display.transform);
        achievements.particle = Prefab("sparkle");

        // The two monsters stand at x = -3 and x = 3 with y = 1, and the bomb block stands between
        // them at x = 0. The homework blocks are two units higher, at x = -2, 0 and 2.
        monsters = new[] { Block("monster1", new Vector3(-3, 1, 0), typeof(MonsterBlock)), Block("monster2", new Vector3(3, 1, 0), typeof(MonsterBlock)) };
        foreach (GameObject monster in monsters) monster.GetComponent<MonsterBlock>().material = material;
        bomb = Block("bombBlock", new Vector3(0, 1, 0), typeof(BombBlock));
        // Both the bomb and its explosion are asset prefabs that the block keeps, not scene
        // objects.
        bomb.GetComponent<BombBlock>().bomb = Prefab("bomb", typeof(AudioSource), typeof(ExplosionSound));
        bomb.GetComponent<BombBlock>().explosion = Prefab("explosion");
        homework = new[] { Block("homework1", new Vector3(-2, 3, 0), typeof(HomeWorkBlock)), Block("homework2", new Vector3(0, 3, 0), typeof(HomeWorkBlock)), Block("homework3", new Vector3(2, 3, 0), typeof(HomeWorkBlock)) };
        // Setting prefabName after AddComponent is enough, because the proxy's Awake runs only
        // once Build returns.
        Make("_GameSkyProxy", Vector3.zero, null, typeof(GameSkyProxy)).GetComponent<GameSkyProxy>().prefabName = "gamecomponents/_GameSky";
        Make("_GameInterfaceProxy", Vector3.zero, null, typeof(GameInterfaceProxy)).GetComponent<GameInterfaceProxy>().prefabName = "gamecomponents/_GameInterface";
    }

    public static void Load()
    {
        // LoadScene first ends the current scene's objects. Start runs at the first Host.Step
        // after this, not here.
        Host.LoadScene(Name, Build);
    }

    // Where a world position shows on the screen, through the main camera.
    public static Vector2 ScreenPoint(Vector3 position)
    {
        // The viewport point runs from 0 to 1 across the view. Scaling by the screen size gives
        // pixels: a point at viewport (0.5, 0.5) on the default 1024×768 screen becomes (512,
        // 384).
        Vector3 view = Camera.main.WorldToViewportPoint(position);
        return new Vector2(view.x * Screen.width, view.y * Screen.height);
    }

    // A click (press, then release) at a screen point, a frame each.
    public static void Click(Vector2 point)
    {
        // Each state gets its own Step. Input.mouseWasHeld is updated only at the end of a Step,
        // so a press and release within one frame would never be seen as a change.
        Host.SetMouse(point, true);
        Host.Step();
        Host.SetMouse(point, false);
        Host.Step();
    }

    // What the physics engine reports when a ball strikes a block: OnCollisionEnter to both.
    public static void Collide(GameObject ball, GameObject block)
    {
        // Each side's Collision describes the other object. The ball's report names the block,
        // with a relative velocity of 10 along z, and the block's report names the ball, with -10.
        // Both contact points are at the block's position.
        Collision hitBlock = new Collision { relativeVelocity = new Vector3(0, 0, 10), gameObject = block, collider = block.GetComponent<Collider>(), rigidbody = block.rigidbody };
        hitBlock.contacts = new[] { new ContactPoint { point = block.transform.position, thisCollider = ball.GetComponent<Collider>(), otherCollider = block.GetComponent<Collider>() } };
        // The ball gets its message first, then the block. DontRequireReceiver means no error is
        // logged when an object has no handler.
        ball.SendMessage("OnCollisionEnter", hitBlock, SendMessageOptions.DontRequireReceiver);
        Collision hitBall = new Collision { relativeVelocity = new Vector3(0, 0, -10), gameObject = ball, collider = ball.GetComponent<Collider>(), rigidbody = ball.rigidbody };
        hitBall.contacts = new[] { new ContactPoint { point = block.transform.position, thisCollider = block.GetComponent<Collider>(), otherCollider = ball.GetComponent<Collider>() } };
        block.SendMessage("OnCollisionEnter", hitBall, SendMessageOptions.DontRequireReceiver);
    }

    // A block that physics threw off the floor.
    public static void Drop(GameObject block)
    {
        // Only y changes, to -20, and x and z are kept.
        block.transform.position = new Vector3(block.transform.position.x, -20, block.transform.position.z);
    }
}
