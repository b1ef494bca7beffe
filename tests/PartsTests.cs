/*
 * Drives game components through the Host test harness: each test builds objects inside a
 * LoadScene setup callback, advances frames with Host.Step or Host.Run, feeds input through Host
 * keys, mouse, touches and acceleration, then asserts on transforms, materials, text, PlayerPrefs
 * and the loaded level name. Shared builders (Slider, Drop, Zone) and input helpers (Drag, HitTop,
 * Fall, Shoot) keep each test to the order build, step, act, step, assert. The expected values
 * treat each Host.Step as one 1/60 s frame. The Verlet and XML classes are tested directly,
 * without a scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestSetup;

/// <summary>
/// Counts OnStartGameReady notifications so a test can check that the drop game announces readiness
/// exactly once.
/// </summary>
public class ReadyListener : MonoBehaviour
{
    public int ready;
    /// <summary>
    /// Registers in Awake, so the listener must be made inside the scene setup, before the first
    /// step, or it misses the post.
    /// </summary>
    public void Awake() { NotificationCenter.DefaultCenter().AddObserver(gameObject, "OnStartGameReady"); }
    public void OnStartGameReady() { ready++; }
}

public class PartsTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this resets Host before each test and no
    /// scene, key or PlayerPrefs state leaks between them.
    /// </summary>
    public PartsTests() { Host.Reset(); }

    static GameObject Make(string name, Vector3 at, Transform parent, params Type[] types) => LevelScene.Make(name, at, parent, types);
    static GameObject Make(string name, params Type[] types) => LevelScene.Make(name, Vector3.zero, null, types);
    /// <summary>
    /// Appends T after the extra types, so T's component is added last; the returned value is that
    /// component, not the GameObject.
    /// </summary>
    static T Add<T>(string name, params Type[] more) where T : Component { return Make(name, more.Concat(new[] { typeof(T) }).ToArray()).GetComponent<T>(); }
    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
    static Vector2 V2(float x = 0, float y = 0) => new Vector2(x, y);
    static GameObject Prefab(string name, params Type[] types) => LevelScene.Prefab(name, types);
    /// <summary>
    /// Compares by distance rather than per axis, so an error of 0.0007 on each of three axes
    /// (about 0.0012 in all) already fails at the default 1e-3.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float tol = 1e-3f) => Assert.True((expected - actual).magnitude < tol, expected + " != " + actual);

    /// <summary>
    /// Collects every active object with the given name, because GameObject.Find returns only one
    /// match.
    /// </summary>
    static List<GameObject> All(string name)
    {
        var found = new List<GameObject>();
        // Each found object is renamed to "#" so the next Find skips it; the loop ends when Find
        // returns null, giving an empty list when nothing matches. A name of "#" itself would
        // never end the loop.
        for (GameObject g; (g = GameObject.Find(name)) != null; g.name = "#") found.Add(g);
        // Restores the names so later Finds and later All calls still see these objects.
        foreach (var g in found) g.name = name;
        return found;
    }

    /// <summary>
    /// Builds a camera at (0, 2, -10) looking at a centre at (0, 2, 0), so the view sits 10 units
    /// from the centre. The `more` callback runs inside the same setup, so extra objects exist
    /// before the one Step that starts the scene.
    /// </summary>
    static ThumbSlider Slider(bool limit, Action more = null)
    {
        ThumbSlider slider = null;
        Host.LoadScene("scene001", () =>
        {
            var settings = Add<LevelSettings>("_Settings");
            settings.interactiveViewTransform = Make("_MainCamera", V(0, 2, -10), null, typeof(Camera)).transform;
            settings.pointAtTransform = Make("viewCentre", V(0, 2, 0), null).transform;
            settings.limitRotation = limit;
            slider = Add<ThumbSlider>("ThumbSliderObject");
            if (more != null) more();
        });
        Host.Step();
        return slider;
    }

    static void Drag(ThumbSlider slider, float from, float to)
    {
        var io = Add<InteractionObject>("touch");
        // Each Drag adds a fresh touch object; the touch begins at `from`, moves to `to` at a
        // fixed y of 300 and is never ended.
        io.evt = new ProxyTouch { position = V2(from, 300) };
        slider.onBeginTouch(io);
        io.evt.position = V2(to, 300);
        slider.onMoveTouch(io);
    }

    static void FacesCentre(float degrees)
    {
        var camera = GameObject.Find("_MainCamera").transform;
        // The expected camera position is the start offset (0, 0, -10) turned by `degrees` about
        // the up axis and added to the centre.
        Near(V(0, 2, 0) + Quaternion.AngleAxis(degrees, Vector3.up) * V(0, 0, -10), camera.position);
        // Walking 10 units along forward from the camera must land on the centre, so this checks
        // that the camera looks at it.
        Near(V(0, 2, 0), camera.position + camera.forward * 10);
    }

    [Fact]
    public void View_SliderTurnsViewByDragAndKeys()
    {
        var slider = Slider(false);
        Drag(slider, 500, 756); // 256 px at 520 degrees per 1024 px, times the 4:3 screen
        // 256 / 1024 * 520 = 130 degrees, and 130 * 4 / 3 = 520 / 3, about 173.33.
        Assert.Equal(520f / 3, slider.viewRotation, 3);
        FacesCentre(520f / 3);
        Host.SetKey(KeyCode.LeftArrow, true);
        Host.Step();
        // One held-key step of 1/60 s is expected to add 80 / 60 degrees, so the turn rate used
        // here is 80 degrees per second.
        Assert.Equal(520f / 3 + 80f / 60f, slider.viewRotation, 3);
        FacesCentre(slider.viewRotation);
        NoErrors();
    }

    [Fact]
    public void View_RotationLimitClampsDragAndKeys()
    {
        var slider = Slider(true);
        Drag(slider, 500, 756); // 256 px at 2 x 10 degrees per 1024 px, times the 4:3 screen
        // 256 / 1024 * 20 = 5 degrees, times 4 / 3 gives 20 / 3, about 6.67, still inside the
        // limit.
        Assert.Equal(20f / 3, slider.viewRotation, 3);
        // A 1000 px drag would be 1000 / 1024 * 20 * 4 / 3, about 26 degrees, so the result is
        // clamped at the +10 limit.
        Drag(slider, 0, 1000);
        Assert.Equal(10f, slider.viewRotation, 3);
        Host.SetKey(KeyCode.RightArrow, true);
        // A full second of the right arrow swings the view across the range and is expected to
        // stop at the -10 limit.
        Host.Run(1);
        Assert.Equal(-10f, slider.viewRotation, 3);
        FacesCentre(-10);
    }

    [Fact]
    public void View_SkyMaterialsParallaxAndModelsMove()
    {
        SkyCamera sky = null;
        ParalaxObject paralax = null;
        // Separate materials let each controller's offset be checked on its own: sky, the working
        // offset controller, and the one left without an offset array.
        Material skyMaterial = new Material(), material = new Material(), other = new Material();
        var slider = Slider(false, () =>
        {
            sky = Add<SkyCamera>("_GameSkyTube");
            sky.bgPlane = Make("bgPlane", V(0, 0, 200), null);
            sky.materials = new[] { skyMaterial };
            sky.displace = new[] { V2(0.1f, 0) };
            sky.offset = new[] { V2() };
            paralax = Make("hills", Vector3.zero, sky.transform, typeof(ParalaxObject)).GetComponent<ParalaxObject>();
            paralax.groupA = Make("trees", Vector3.zero, paralax.transform).transform;
            var offsets = Add<MaterialOffsetController>("offsets");
            offsets.materials = new[] { material };
            offsets.displace = new[] { V2(0.6f, -0.3f) };
            offsets.offset = new[] { V2() };
            // This controller gets displace but no offset array; the test expects its material to
            // stay at zero and NoErrors to pass.
            var broken = Add<MaterialOffsetController>("broken");
            broken.materials = new[] { other };
            broken.displace = offsets.displace;
            Add<RotateModel>("spin").speedFactor = 45;
            Add<RotateModelScale>("spinScale").speedFactor = -45;
        });
        // Slider has already stepped one frame, so this run brings the total to exactly 2 s.
        Host.Run(2 - 1 / 60f); // 2 s in all
        // Over 2 s displace (0.6, -0.3) totals (1.2, -0.6); the expected values are those wrapped
        // into 0..1, giving 0.2 and 0.4.
        Assert.Equal(0.2f, material.mainTextureOffset.x, 3);
        Assert.Equal(0.4f, material.mainTextureOffset.y, 3);
        Assert.Equal(0f, other.mainTextureOffset.x);
        // A speedFactor of 45 over 2 s is expected to turn forward from +z a quarter turn to +x,
        // and -45 the same amount to -x.
        Near(V(1, 0, 0), GameObject.Find("spin").transform.forward);
        Near(V(-1, 0, 0), GameObject.Find("spinScale").transform.forward);
        // The ready notification is posted before the forced rotation so the sky update below runs
        // with the game marked ready.
        NotificationCenter.DefaultCenter().PostNotification(sky.gameObject, "OnStartGameReady");
        slider.forceXRotate(45);
        float before = skyMaterial.mainTextureOffset.x;
        sky.updateSkyCamera();
        // One more frame of displace adds 0.1 / 60, and the forced 45 degrees adds 45 / 360 * 4 =
        // 0.5.
        Assert.Equal(before + 0.1f / 60f + 45f / 360f * 4, skyMaterial.mainTextureOffset.x, 4);
        // The parallax object is expected to move by -0.125 for each of 165 units, and its two
        // groups to sit 165 either side of groupA.
        Assert.Equal(-0.125f * 165, paralax.transform.position.x, 3);
        Assert.Equal(paralax.groupA.position.x + 165, paralax.groups[0].position.x, 3);
        Assert.Equal(paralax.groupA.position.x - 165, paralax.groups[1].position.x, 3);
        NoErrors();
    }

    static Vector2[] Uv(float x, float y, float w, float h)
    {
        // Converts a pixel rectangle on a 1024 px texture to UVs, flipping y because pixel rows
        // count down from the top while V counts up.
        float l = x / 1024, r = (x + w) / 1024, t = 1 - y / 1024, b = 1 - (y + h) / 1024;
        // Order is bottom-left, bottom-right, top-left, top-right; Uv(200, 128, 100, 128) gives l
        // 0.1953, r 0.2930, b 0.75, t 0.875.
        return new[] { V2(l, b), V2(r, b), V2(l, t), V2(r, t) };
    }

    /// <summary>
    /// Zip stops at the shorter sequence, so extra points are ignored and an empty sequence
    /// compares as equal.
    /// </summary>
    static bool Same(IEnumerable<Vector2> a, Vector2[] b) => a.Zip(b, (p, q) => (p - q).magnitude < 1e-5f).All(x => x);
    /// <summary>
    /// Each quad owns four consecutive UVs, so quad 2 is mesh.uv[8..11].
    /// </summary>
    static bool Shows(Mesh mesh, int quad, Vector2[] uvs) => Same(mesh.uv.Skip(quad * 4).Take(4), uvs);

    [Fact]
    public void MonsterFaces_AtlasFaceMeshHitAndGunSide()
    {
        LevelScene.Load();
        Host.Step();
        var monster = LevelScene.monsters[0];
        var face = monster.GetComponentInChildren(typeof(FaceModel));
        var atlas = GameObject.Find("_faceManager").GetComponent<FaceManager>().uvQuads;
        Assert.True(Same(atlas[9].uvs, Uv(200, 128, 100, 128)));
        Assert.True(Same(atlas[16].uvs, Uv(100, 0, 100, 128)));
        Assert.True(Same(atlas[37].uvs, Uv(824, 640, 200, 128)));
        var mesh = face.GetComponent<MeshFilter>().mesh;
        // Twelve vertices means three quads: index 0 and 1 are checked as an eye pair and index 2
        // as a further face part.
        Assert.Equal(12, mesh.vertices.Length);
        // Either of two atlas entries is accepted, since which one the face picks is not fixed.
        Assert.Contains(new[] { 35, 37 }, id => Shows(mesh, 2, atlas[id].uvs));
        monster.SendMessage("hitByBall", new ContactPoint());
        // Single asserts that exactly one of the six candidates is on quad 0 after the hit, and
        // yields its id.
        int eye = new[] { 5, 6, 7, 11, 12, 13 }.Single(id => Shows(mesh, 0, atlas[id].uvs));
        // The second quad must show the atlas entry 16 places after the first eye's.
        Assert.True(Shows(mesh, 1, atlas[eye + 16].uvs));
        Assert.Contains(new[] { 32, 36 }, id => Shows(mesh, 2, atlas[id].uvs));
        // Each gun position is paired with the facing below; the diagonal (10, 0, -10) is expected
        // to give -z, not a diagonal.
        var gunSides = new[] { V(10, 0, 0), V(-10, 0, 0), V(0, 0, -10), V(0, 0, 10), V(10, 0, -10) };
        var facing = new[] { V(1, 0, 0), V(-1, 0, 0), V(0, 0, -1), V(0, 0, 1), V(0, 0, -1) };
        for (int i = 0; i < 5; i++)
        {
            LevelScene.blockManager.gunLocation = monster.transform.position + gunSides[i];
            monster.GetComponent<MonsterBlock>().updateRotation();
            Near(facing[i], face.transform.forward);
        }
        NoErrors();
    }

    static DropEngine Drop()
    {
        DropEngine engine = null;
        // The acceleration is set before loading, so the scene's first frame already reads a
        // downward tilt along -z.
        Host.acceleration = V(0, 0, -1);
        Host.LoadScene("GeekClassicsDrop", () =>
        {
            Make("_MainCamera", V(0, 0, -20), null, typeof(Camera));
            var shelf = Prefab("shelf", typeof(Shelf));
            shelf.GetComponent<Shelf>().block = Prefab("bit", typeof(BoxCollider));
            var ball = Make("ball", V(4, 0, 0), null, typeof(Rigidbody), typeof(SphereCollider));
            engine = Add<DropEngine>("_DropEngine");
            engine.shelfMaker = Add<ShelfMaker>("shelves");
            engine.shelfMaker.shelfPrefab = shelf;
            engine.holder = Make("holder").transform;
            engine.ball = ball.transform;
            engine.rb = ball.rigidbody;
            Make("TopTrigger", typeof(TopTrigger));
            Make("listener", typeof(ReadyListener));
        });
        Host.Step();
        return engine;
    }

    static void HitTop(GameObject body)
    {
        // Builds the collision by hand with both rigidbody and gameObject set to the body under
        // test.
        GameObject.Find("TopTrigger").SendMessage("OnCollisionEnter", new Collision { rigidbody = body.rigidbody, gameObject = body });
        // Steps once so any level load or destroy caused by the hit has taken effect before the
        // caller asserts.
        Host.Step();
    }

    [Fact]
    public void DropGame_ShelvesViewFollowsTopTriggerEnds()
    {
        var engine = Drop();
        // Exactly one ready notification is expected after the first step; the listener was made
        // in setup, so it was registered in time.
        Assert.Equal(1, GameObject.Find("listener").GetComponent<ReadyListener>().ready);
        Assert.Equal(20, All("shelf(Clone)").Count);
        Assert.False(engine.rb.IsSleeping());
        Host.Run(1);
        // Drop stepped once and Run(1) adds 60 frames, so 61 frames at -2 units per second gives
        // -2 * 61 / 60.
        Assert.Equal(-2f * 61 / 60, engine.holder.position.y, 3);
        Near(V(1.2f, 0, 20).normalized, engine.mainCamera.forward);
        HitTop(engine.ball.gameObject);
        Assert.Equal("GeekClassicsGameOver", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void DropGame_TopShelfRecycledOnlyBallEnds()
    {
        var engine = Drop();
        var top = GameObject.Find("shelf(Clone)");
        // A rigidbody is added so the top shelf can stand in the collision instead of the ball.
        top.AddComponent<Rigidbody>();
        HitTop(top);
        // A shelf reaching the top trigger must not end the game; only the ball does.
        Assert.Equal("GeekClassicsDrop", Application.loadedLevelName);
        Host.Run(15.5f, 0.1f); // the view is 31 below the top shelf, 29 below the next
        // Unity's bool conversion of a destroyed object is false, so this checks that the top
        // shelf was removed.
        Assert.False(top);
        // Shelves are remade as old ones go, so the count stays 20 while the next build height
        // moves down to -42.
        Assert.Equal(-42f, engine.shelfMaker.nextHeight);
        Assert.Equal(20, All("shelf(Clone)").Count);
        // the planks of the shelves made and remade, flipped or not, have a width and lie within the 30-wide playfield
        Host.Run(10f, 0.1f);
        // Each plank's centre distance plus half its width must stay within 15, with 0.001 allowed
        // for rounding.
        Assert.All(All("bit(Clone)"), b => Assert.InRange(Math.Abs(b.transform.position.x) + Math.Abs(b.transform.localScale.x) / 2, 0f, 15.001f));
        Assert.All(All("bit(Clone)"), b => Assert.True(b.transform.localScale.x > 0));
        NoErrors();
    }

    // The panda, two orange blocks (colour1), a purple one (colour2) and the orbiting camera `a`.
    static deathZone Zone(string level, int mode)
    {
        // The two names give the order that the level buttons cycle through, wrapping from zone1
        // back to zone0.
        Host.levels = new List<string> { "zone0", "zone1" };
        // The mode is stored before loading because the scene reads it when it starts.
        PlayerPrefs.SetInt("gameMode", mode);
        deathZone zone = null;
        Host.LoadScene(level, () =>
        {
            var panda = Make("panda", V(0, 1, 0), null, typeof(BoxCollider));
            panda.tag = "Panda";
            Make("gameModeText", typeof(GUIText));
            var orange = Make("colour1").transform;
            Make("o1", V(2, 1, 0), orange, typeof(BoxCollider));
            Make("o2", V(-2, 1, 0), orange, typeof(BoxCollider));
            Make("p1", V(0, 3, 0), Make("colour2").transform, typeof(BoxCollider));
            zone = Add<deathZone>("deathZone", typeof(BoxCollider));
            var orbit = Add<a>("camera", typeof(Camera));
            orbit.tag = "MainCamera";
            orbit.transform.position = V(0, 5, -20);
            orbit.target = panda.transform;
            orbit.goSphere = Prefab("sphere", typeof(Rigidbody), typeof(SphereCollider));
        });
        Host.Step();
        return zone;
    }

    static string Fall(deathZone zone, string block)
    {
        zone.SendMessage("OnTriggerEnter", GameObject.Find(block).GetComponent<Collider>());
        Host.Step();
        return Mode();
    }

    /// <summary>
    /// The mode line shown on screen is read back as the observable state for every mode and win or
    /// lose check.
    /// </summary>
    static string Mode() => GameObject.Find("gameModeText").guiText.text;

    static int Shoot()
    {
        // A single Began touch at the screen point (512, 384) is held for one step, then cleared
        // so it cannot fire again.
        Host.SetTouches(new Touch { phase = TouchPhase.Began, position = V2(512, 384) });
        Host.Step();
        Host.SetTouches();
        // Returns the total number of sphere clones, so a second call that adds none returns the
        // same count.
        return All("sphere(Clone)").Count;
    }

    [Fact]
    public void DeathZone_OrbitShootWinAndGuiButtons()
    {
        var zone = Zone("zone0", 0);
        Assert.Equal("all blocks except panda", Mode());
        var camera = Camera.main.transform;
        Assert.Equal(1, Shoot());
        var sphere = GameObject.Find("sphere(Clone)");
        // The new sphere must start at the camera position and be awake.
        Near(camera.position, sphere.transform.position);
        Assert.False(sphere.rigidbody.IsSleeping());
        // The camera is expected at (0, 5, -20) turned 20 degrees per second of Time.time about
        // the up axis, looking at the panda.
        Near(Quaternion.AngleAxis(20 * Time.time, Vector3.up) * V(0, 5, -20), camera.position);
        Near((V(0, 1, 0) - camera.position).normalized, camera.forward);
        Fall(zone, "o1");
        // With one orange block still up the mode text is unchanged; the purple block is the last
        // non-panda block and wins.
        Assert.Equal("all blocks except panda", Fall(zone, "o2"));
        Assert.Equal("win", Fall(zone, "p1"));
        // After a win the zone's collider is gone and the weapon is off, so the next shot adds no
        // sphere.
        Assert.Null(zone.GetComponent<Collider>());
        Assert.False(deathZone.activeWeapon);
        Assert.Equal(1, Shoot());
        // Pressing at one point and releasing at another is not a click, so the mode stays on
        // "win".
        Host.SetMouse(V2(600, 738), true); Host.Step();
        Host.SetMouse(V2(300, 738), false); Host.Step();
        Assert.Equal("win", Mode());
        LevelScene.Click(V2(300, 738));
        Assert.Equal("orange blocks only", Mode());
        // The click moves to the next mode, and the new mode is stored in PlayerPrefs as 2.
        Assert.Equal(2, PlayerPrefs.GetInt("gameMode"));
        LevelScene.Click(V2(60, 738));
        Assert.Equal("zone1", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void DeathZone_ModesWrapAndShake()
    {
        // In mode 1 the panda falling ends the game.
        Assert.Equal("game over", Fall(Zone("zone1", 1), "panda"));
        var zone = Zone("zone1", 2);
        // One of the two orange blocks falling leaves the mode text unchanged, but a purple block
        // falling ends the game.
        Assert.Equal("orange blocks only", Fall(zone, "o1"));
        Assert.Equal("game over", Fall(zone, "p1"));
        // In mode 4 any non-panda block falling loses, while the panda falling wins.
        Assert.Equal("game over", Fall(Zone("zone1", 4), "o1"));
        Assert.Equal("win", Fall(Zone("zone1", 4), "panda"));
        // Four clicks from mode 4 wrap round the mode list to the panda-only mode.
        for (int i = 0; i < 4; i++) LevelScene.Click(V2(300, 738));
        Assert.Equal("Panda block only", Mode());
        LevelScene.Click(V2(60, 738));
        // From the last level in Host.levels the next-level button wraps to the first.
        Assert.Equal("zone0", Application.loadedLevelName);
        Zone("zone1", 1);
        // A null target must not raise an error on the next step.
        GameObject.Find("camera").GetComponent<a>().target = null;
        Host.Step();
        // An upward acceleration of 2 is expected to leave zone1 loaded with no panda object
        // found.
        Host.acceleration = V(0, 2, 0);
        Host.Step();
        Assert.Equal("zone1", Application.loadedLevelName);
        Assert.Null(GameObject.Find("panda"));
        NoErrors();
    }

    // Two triangles that each hold their own copies of the shared corners, the last vertex a copy.
    static Mesh Square()
    {
        // Vertex 4 copies vertex 2 and vertex 5 copies vertex 1, so only the first four vertices
        // are distinct corners.
        var mesh = new Mesh();
        mesh.vertices = new[] { V(0, 0, 0), V(0, 0, 1), V(1, 0, 0), V(1, 0, 1), V(1, 0, 0), V(0, 0, 1) };
        mesh.triangles = new[] { 0, 1, 2, 5, 3, 4 };
        return mesh;
    }

    static List<GameObject> Jointed<T>(string ballName) where T : Joint
    {
        // One ball per distinct corner is expected, so the copies at 4 and 5 must not get balls of
        // their own.
        var balls = All(ballName);
        Assert.Equal(4, balls.Count);
        var joints = balls.SelectMany(b => b.GetComponents(typeof(T))).Cast<T>().ToList();
        // The edges are 0-1, 1-2, 2-0 from the first triangle and 1-3, 3-2 from the second; 2-1
        // repeats 1-2.
        Assert.Equal(5, joints.Count); // the shared edge (1, 2) is joined once
        // Every joint must connect to one of these balls, never to an outside body.
        Assert.All(joints, j => Assert.Contains(j.connectedBody.gameObject, balls));
        return balls;
    }

    static void MeshOnBalls(List<GameObject> balls, Component body)
    {
        // Moving one ball and stepping checks that the mesh follows ball positions rather than
        // keeping its shape.
        balls[0].transform.position = V(2, 3, 0);
        Host.Step();
        var vertices = body.GetComponent<MeshFilter>().mesh.vertices;
        // Only the first four vertices are checked, each against its ball, measured from the
        // body's own position.
        for (int i = 0; i < 4; i++) Near(balls[i].transform.position, body.transform.position + vertices[i]);
    }

    [Fact]
    public void SoftBodies_BlobJointsBallsMeshFollows()
    {
        BlobController blob = null;
        Host.LoadScene("blob", () =>
        {
            blob = Add<BlobController>("blob", typeof(MeshFilter));
            blob.transform.position = V(6, 1, 0);
            blob.GetComponent<MeshFilter>().mesh = Square();
            blob.ballObject = Prefab("blobBall", typeof(Rigidbody), typeof(SphereCollider), typeof(ConstantForce));
            blob.sideguard = Make("sideguard").transform;
        });
        Host.Step();
        var balls = Jointed<FixedJoint>("blobBall(Clone)");
        Near(V(7, 0, 0), balls[3].transform.position);
        MeshOnBalls(balls, blob);
        Near(V(35 / 6f, 5 / 6f, 0), blob.sideguard.position);
        NoErrors();
    }

    [Fact]
    public void SoftBodies_SoftBodyHingesBallsMeshFollows()
    {
        SoftBodyScript body = null;
        Host.LoadScene("softbody", () =>
        {
            body = Add<SoftBodyScript>("body", typeof(MeshFilter));
            body.transform.position = V(5, 0, 0);
            body.GetComponent<MeshFilter>().mesh = Square();
        });
        Host.Step();
        var balls = Jointed<HingeJoint>("ballObject(Clone)");
        // Ball 3 sits at the body position (5, 0, 0) plus vertex 3 (1, 0, 1), giving (6, 0, 1).
        Near(V(6, 0, 1), balls[3].transform.position);
        MeshOnBalls(balls, body);
        // After the step the body's transform is expected at ball 1's position.
        Near(balls[1].transform.position, body.transform.position);
        NoErrors();
    }

    [Fact]
    public void Verlet_PointsMoveConnectionsPullGameObjectsFollow()
    {
        var moving = new VerletPoint(0, 0);
        // Moving x from 0 to 1 leaves the previous position at 0, so update carries the 1-unit
        // move on again to 2.
        moving.x = 1;
        moving.update();
        Assert.Equal(2f, moving.x, 4);
        var a = new VerletPoint(0, 0);
        var b = new VerletPoint(4, 0);
        // The distance 4 is over the max of 2, so each point moves 1 toward the other.
        new VerletConnection(a, b, 1, 2).update();
        Assert.Equal(1f, a.x, 4);
        Assert.Equal(3f, b.x, 4);
        var go = new GameObject("verlet");
        // The point (2, 3) with scaleFact 2 scales to (4, 6), and the orientation picks which two
        // axes take those values.
        var point = new VerletGameObject(2, 3) { go = go, scaleFact = 2 };
        var placed = new[] { V(4, 6, 0), V(4, 0, 6), V(0, 6, 4) }; // XY, XZ, ZY
        for (int i = 0; i < 3; i++)
        {
            point.orientation = (VerletGameObject.Orientation)i;
            point.update();
            Near(placed[i], go.transform.position);
        }
    }

    /// <summary>
    /// Planar distance using only x and y, since the points are 2D.
    /// </summary>
    static float Distance(VerletPoint a, VerletPoint b) => Mathf.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

    [Fact]
    public void Verlet_FixedPointCloseNegativeMinAndKeptAngle()
    {
        var pin = new VerletPoint(0, 0) { mobileX = false, mobileY = false };
        var free = new VerletPoint(4, 0);
        // With one end pinned on both axes the free end takes the whole correction: 4 over the max
        // 2, so x goes from 4 to 2.
        new VerletConnection(pin, free, 1, 2).update();
        Assert.Equal(0f, pin.x);
        Assert.Equal(2f, free.x, 4);
        var a = new VerletPoint(0, 0);
        var b = new VerletPoint(1, 0);
        // A distance of 1 is under the min of 2, so the points are pushed apart to 2.
        new VerletConnection(a, b, 2, 4).update();
        Assert.Equal(2f, Distance(a, b), 4);
        var c = new VerletPoint(0, 0);
        var d = new VerletPoint(3, 4);
        // A min of -1 takes the starting distance 5 as the min, so pulling d in to distance 1 is
        // pushed back out to 5.
        var keep = new VerletConnection(c, d, -1, 20);
        d.x = 0.6f;
        d.y = 0.8f;
        keep.update();
        Assert.Equal(5f, Distance(c, d), 4);
        // with a negative min the current distance is the min, and a max below it holds there too
        foreach (bool set in new[] { false, true })
        {
            var e = new VerletPoint(0, 0);
            var f = new VerletPoint(3, 4);
            // The first pass uses a negative min in the constructor; the second sets it later
            // through setMaxMin; both with a max of 2 below the current 5.
            var held = new VerletConnection(e, f, set ? 1 : -1, set ? 10 : 2);
            if (set) held.setMaxMin(-1, 2);
            f.x = 6;
            f.y = 8;
            // Pulling f out to distance 10 is held back at 5 in both passes.
            held.update();
            Assert.Equal(5f, Distance(e, f), 4);
        }
        var g = new VerletPoint(0, 0);
        var h = new VerletPoint(0, 3);
        // A distance of 3 is within 1 to 5, so no correction applies and h stays at y = 3.
        new VerletConnection(g, h, 1, 5) { keepAngle = true }.update();
        Assert.Equal(3f, h.y);
    }

    [Fact]
    public void AdXml_LibAttributesThenEachAd()
    {
        var parsed = new XMLParser().ParseString("<?xml version=\"1.0\"?>\n<lib version=\"3\" count=\"2\">\n  <ad id=\"7\" image=\"a.png\" url=\"http://x.com/a\" />\n  <ad id=\"8\" image=\"b.png\" url=\"http://x.com/b\" />\n</lib>");
        // Entry 0 holds the lib element's attributes and each later entry one ad's attributes, so
        // two ads give three entries.
        Assert.Equal(3, parsed.Length);
        Assert.Equal(new object[] { "3", "2", "7", "http://x.com/a", "8", "b.png" }, new[] { parsed[0]["version"], parsed[0]["count"], parsed[1]["id"], parsed[1]["url"], parsed[2]["id"], parsed[2]["image"] });
        // Runs on a task so that a parse that never returns fails the test after the wait instead
        // of hanging it.
        var closed = System.Threading.Tasks.Task.Run(() => new XMLParser().ParseString("<lib>\n  <ad id=\"7\"></ad>\n  <ad id=\"8\" />\n</lib>"));
        Assert.True(closed.Wait(5000), "an ad with its own closing tag ends the parse");
        Assert.Equal(new object[] { "7", "8" }, closed.Result.Skip(1).Select(ad => ad["id"]).ToArray());
        // A lib with no ads still yields its own attribute entry.
        var empty = new XMLParser().ParseString("<lib version=\"3\"></lib>");
        Assert.Single(empty);
        Assert.Equal("3", empty[0]["version"]);
    }

    [Fact]
    public void ExitCheck_IOrEscapeFinalSplashThenQuit()
    {
        foreach (var key in new[] { KeyCode.I, KeyCode.Escape })
        {
            Host.Reset();
            // The checker is kept across loads so it can act after the jump to the final splash
            // level.
            Host.LoadScene("FirstScreenMainGame", () => UnityEngine.Object.DontDestroyOnLoad(Make("_ExitCheck", typeof(ExitCheck))));
            Host.SetKey(key, true);
            Host.Step();
            Host.SetKey(key, false);
            Assert.Equal("finalsplash", Application.loadedLevelName);
            Assert.False(Host.quit);
            // No quit by 2 s after the key press, but one by 2.3 s.
            Host.Run(2f);
            Assert.False(Host.quit);
            Host.Run(0.3f);
            Assert.True(Host.quit);
            NoErrors();
        }
    }

    [Fact]
    public void Music_ResumesWherePausedCountingAskRROver12()
    {
        AudioSource music = null, hwMusic = null;
        Host.LoadScene("scene001", () =>
        {
            music = Add<MaintainMusic>("music").myMusic = Add<AudioSource>("song");
            hwMusic = Add<MaintainHWMusic>("hwMusic").myMusic = Add<AudioSource>("hwSong");
            music.clip = hwMusic.clip = new AudioClip { length = 60 };
        });
        // The flag is set after loading, so it is read on resume rather than when the scene
        // starts.
        PlayerPrefs.SetString("hasOver12", "yes");
        music.time = 12.5f;
        hwMusic.time = 30;
        Host.Pause(true);
        Host.Pause(false);
        // Pausing and resuming must restart both sources at the times they had when paused.
        Assert.True(music.isPlaying && hwMusic.isPlaying);
        Assert.Equal(12.5f, music.time);
        Assert.Equal(30f, hwMusic.time);
        // Resuming with hasOver12 set to "yes" sets askRR to 1; switching the flag to "no" must
        // leave it at 1.
        Assert.Equal(1, PlayerPrefs.GetInt("askRR"));
        PlayerPrefs.SetString("hasOver12", "no");
        Host.Pause(true);
        Host.Pause(false);
        Assert.Equal(1, PlayerPrefs.GetInt("askRR"));
        NoErrors();
    }

    [Fact]
    public void Scene_CursorFpsAnimationStarsExplosionKeep()
    {
        framespersecond fps = null, shown = null;
        Animation animation = null;
        Host.LoadScene("scene001", () =>
        {
            Make("cursor", typeof(CursorDisplay));
            fps = Add<framespersecond>("fps");
            shown = Add<framespersecond>("fpsShown", typeof(GUIText));
            animation = Make("wave", Vector3.zero, Make("delay", typeof(AnimationDelay)).transform, typeof(Animation)).GetComponent<Animation>();
            animation.AddClip(new AnimationClip(), "wave");
            var burst = Add<GameOverStarBurst>("burst");
            burst.transform.position = V(1, 2, 3);
            burst.sparkle = Prefab("sparkle");
            Make("explosion", typeof(ExplosionSound));
            Make("sounds", typeof(SoundImports));
        });
        Host.Step();
        Assert.False(Screen.showCursor);
        Assert.False(fps.enabled);
        // A counter without GUIText is expected to disable itself and log this message.
        Assert.Contains("FramesPerSecond needs a GUIText component!", Host.log);
        Assert.True(animation.isPlaying);
        // Animations are expected to start nearly frozen at speed 0.001 and reach full speed by
        // 3.5 s.
        Assert.All(animation.Cast<AnimationState>(), s => Assert.Equal(0.001f, s.speed));
        Near(V(1, 2, 3), GameObject.Find("sparkle(Clone)").transform.position);
        Host.Run(3.5f);
        // With fixed 1/60 s frames the shown rate is 60.
        Assert.Equal(60f, float.Parse(shown.guiText.text), 2);
        Assert.All(animation.Cast<AnimationState>(), s => Assert.Equal(1f, s.speed));
        // The explosion is still there after 3.5 s but gone after another 1.6 s, by which time a
        // second sparkle has appeared.
        Assert.NotNull(GameObject.Find("explosion"));
        Assert.Single(All("sparkle(Clone)"));
        Host.Run(1.6f);
        Assert.Null(GameObject.Find("explosion"));
        Assert.Equal(2, All("sparkle(Clone)").Count);
        // After loading scene002, the cursor and sound objects are expected to remain, while the
        // star burst does not.
        Application.LoadLevel("scene002");
        Host.Step();
        Assert.NotNull(GameObject.Find("cursor"));
        Assert.NotNull(GameObject.Find("sounds"));
        Assert.Null(GameObject.Find("burst"));
        NoErrors();
    }

    [Fact]
    public void Setup_CollidersSoundsAlertAndClick()
    {
        GameObject block = null, meshes = null;
        SoundDescription voice = null;
        EtcListener alert = null;
        Host.LoadScene("scene001", () =>
        {
            block = Make("block", typeof(BoxCollider), typeof(SetColliderParams));
            block.GetComponent<SetColliderParams>().bouncyness = 0.9f;
            Make("part", Vector3.zero, block.transform, typeof(SphereCollider));
            meshes = Make("meshes", typeof(forceSphereCollisionOn));
            Make("rock", Vector3.zero, meshes.transform, typeof(MeshCollider)).GetComponent<MeshCollider>().smoothSphereCollisions = true;
            voice = Add<SoundDescription>("voice");
            Func<AudioSource> sound = () => Add<AudioSource>("sound");
            voice.hitSound = sound(); voice.openSound = sound(); voice.spitSound = sound(); voice.scareSound = sound();
            alert = Add<EtcListener>("alert");
            var maker = Add<createInstance>("maker");
            maker.pref = Prefab("made1");
            maker.pref2 = Prefab("made2");
        });
        Host.Step();
        // Both the block's own collider and its child's get the bounciness of 0.9, with static
        // friction 0.5.
        Assert.Equal(2, block.GetComponentsInChildren(typeof(Collider)).Cast<Collider>().Count(c => c.material.bounciness == 0.9f && c.material.staticFriction == 0.5f));
        // The mesh collider's smoothSphereCollisions was set to true in setup, and the parent's
        // component is expected to clear it.
        Assert.False(((MeshCollider)meshes.GetComponentInChildren(typeof(MeshCollider))).smoothSphereCollisions);
        Assert.Equal(25f, voice.spitSound.minDistance);
        voice.ScaleDistance(2);
        // Scaling by 2 halves the minimum distance: 25 becomes 12.5.
        Assert.Equal(12.5f, voice.scareSound.minDistance);
        Assert.Equal(1000f, voice.openSound.maxDistance);
        alert.AlertTouched("Cancel");
        // Cancel must not wipe stars; only OK logs wipeStars.
        Assert.DoesNotContain("wipeStars", Host.log);
        alert.AlertTouched("OK");
        Assert.Contains("wipeStars", Host.log);
        Host.SetMouse(V2(100, 100), true);
        Host.Step();
        // The mouse stays down for two steps, yet each prefab is expected to be made only once.
        Host.Step();
        Assert.Single(All("made1(Clone)"));
        Assert.Single(All("made2(Clone)"));
        NoErrors();
    }
}
