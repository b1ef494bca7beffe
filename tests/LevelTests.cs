/*
 * xUnit tests that drive the level scene through Host and LevelScene. They build or load a scene,
 * advance time with Host.Step and Host.Run, and feed in clicks, touches, drops and collisions.
 * Then they assert on scene objects, PlayerPrefs keys and Application.loadedLevelName. Level, Fire
 * and Switch assemble the common set-ups. Play runs one whole round of World1_level2, from saved
 * stars and best shots through to the score book. Most tests end with NoErrors from TestSetup, and
 * tests with several rounds call Host.Reset between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestSetup;

public class LevelTests
{
    /// <summary>
    /// Screen point used for clicks and touches. A click here launches a ball that starts at (0, 2,
    /// -16), as the shooting test asserts.
    /// </summary>
    static readonly Vector2 Center = new Vector2(512, 384);

    /// <summary>
    /// xUnit creates a new LevelTests for each test, so this resets Host and sets the static
    /// gamePlayType to IOS before every test.
    /// </summary>
    public LevelTests()
    {
        Host.Reset();
        AchievementHandler.gamePlayType = GamePlayType.IOS;
    }

    /// <summary>
    /// Build and then tweak run inside the same load callback, so each tweak is in place before any
    /// Host time passes. Level advances no time itself, so callers follow it with Host.Run.
    /// </summary>
    static void Level(Action tweak)
    {
        Host.LoadScene(LevelScene.Name, () => { LevelScene.Build(); tweak(); });
    }

    static LevelSettings Settings() { return GameObject.Find("_Settings").GetComponent<LevelSettings>(); }

    static PeaShooter Shooter() { return GameObject.Find("_LevelShooter").GetComponent<PeaShooter>(); }

    /// <summary>
    /// The tests take the presence of LoseTextDisplay in the scene as the sign that the level has
    /// started. While it is absent, this returns false.
    /// </summary>
    static bool Started() { return GameObject.Find("LoseTextDisplay") != null; }

    /// <summary>
    /// Returns the name of the parent's first child, or null when it has none. The proxy tests use
    /// it to see which prefab clone a proxy created under itself.
    /// </summary>
    static string Child(string parent)
    {
        foreach (Transform child in GameObject.Find(parent).transform) return child.name;
        return null;
    }

    /// <summary>
    /// Each call clicks once and then renames the new clone. Without the rename, the next Fire's
    /// Find("ball(Clone)") could return this earlier ball instead of the new one.
    /// </summary>
    static GameObject Fire(string name)
    {
        LevelScene.Click(Center);
        GameObject ball = GameObject.Find("ball(Clone)");
        ball.name = name;
        return ball;
    }

    /// <summary>
    /// Builds a switch of type T at (x, 6, 0) with a BoxCollider. Two child renderers, "on" and
    /// "off", sit at its position and become onState and offState.
    /// </summary>
    static T Switch<T>(string name, float x) where T : MonsterSwitch
    {
        GameObject go = LevelScene.Make(name, new Vector3(x, 6, 0), null, typeof(BoxCollider), typeof(T));
        T sw = go.GetComponent<T>();
        sw.onState = LevelScene.Make("on", go.transform.position, go.transform, typeof(MeshRenderer)).renderer;
        sw.offState = LevelScene.Make("off", go.transform.position, go.transform, typeof(MeshRenderer)).renderer;
        return sw;
    }

    // One play of level 2 of world 1 with saved stars and best shots: shots, homework lost, then every monster (the bomb block is one) falls.
    static void Play(int savedStars, int savedBest, int shots, int homeworkLost)
    {
        Host.Reset();
        PlayerPrefs.SetString("gamePlayDefinition", "World1_level2");
        // A zero saved value writes no key at all, so the round starts with no record for that
        // level rather than a stored 0.
        if (savedStars > 0) PlayerPrefs.SetInt("World1_level2_stars", savedStars);
        if (savedBest > 0) PlayerPrefs.SetInt("World1_level2_shots", savedBest);
        LevelScene.Load();
        // The 1.5 s wait lets the shooter become active. The shooter test shows that a click at
        // 0.5 s is not counted.
        Host.Run(1.5f);
        for (int i = 0; i < shots; i++) LevelScene.Click(Center);
        // Drops the first homeworkLost homework blocks in order. homeworkLost must not exceed the
        // number of homework blocks; the tests index up to homework[2].
        for (int i = 0; i < homeworkLost; i++) LevelScene.Drop(LevelScene.homework[i]);
        Host.Step();
        // Dropping every monster and the bomb block ends the round. The 3 s run covers the wait
        // for the win and the book's display.
        foreach (GameObject monster in LevelScene.monsters) LevelScene.Drop(monster);
        LevelScene.Drop(LevelScene.bomb);
        Host.Run(3f);
    }

    [Fact]
    public void Boot_SetsUpTheEnvironmentThenGoesToTheFirstScreen()
    {
        // The orientation starts as Portrait, so reading LandscapeLeft after a single step shows
        // that the boot set it.
        Screen.orientation = ScreenOrientation.Portrait;
        Host.LoadScene("MainPersistent", () => LevelScene.Make("_Main", Vector3.zero, null, typeof(MainPersistent)));
        Host.Step();
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        // The scene is still MainPersistent after 0.08 s and is FirstScreenMainGame after 0.13 s
        // in total, so the change happens inside that window.
        Host.Run(0.08f);
        Assert.Equal("MainPersistent", Application.loadedLevelName);
        Host.Run(0.05f);
        Assert.Equal("FirstScreenMainGame", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("_Main"));
        NoErrors();
    }

    [Fact]
    public void Boot_GoesThroughTheSceneHopperWhenThereIsOne()
    {
        SceneHopperProbe hopper = null;
        Host.LoadScene("MainPersistent", () =>
        {
            LevelScene.Make("_Main", Vector3.zero, null, typeof(MainPersistent));
            hopper = LevelScene.Make("SceneHopper", Vector3.zero, null, typeof(SceneHopperProbe)).GetComponent<SceneHopperProbe>();
        });
        // With a SceneHopper present, the scene is not changed directly. The probe records
        // "FirstScreenMainGame" as its one call, and loadedLevelName stays MainPersistent.
        Host.Run(0.3f);
        Assert.Equal("MainPersistent", Application.loadedLevelName);
        Assert.Equal(new object[] { "FirstScreenMainGame" }, hopper.got);
    }

    [Fact]
    public void LevelStartUp_LoadsTheProxiesPrefabsAndStartsTheLevel()
    {
        LevelScene.Load();
        Host.Run(0.5f);
        Assert.Equal("_GameSky(Clone)", Child("_GameSkyProxy"));
        Assert.Equal("_GameInterface(Clone)", Child("_GameInterfaceProxy"));
        Assert.Equal(">>>", LevelScene.blockManager.starText.text);
        Assert.True(Started());
        Assert.Contains("gc started", Host.log);
        Assert.Equal(0f, LevelScene.achievements.transform.position.y);
        NoErrors();
    }

    [Fact]
    public void Proxies_LoadTheLowSkyOnFastestAndFastQuality_AndTheMacInterfaceAlways()
    {
        // Each case pairs a quality level with the expected sky clone. Fastest and Fast pick the
        // "sky_low" resource; Simple picks "sky". The "ui" proxy gets the "ui_MAC" resource in
        // every case.
        var cases = new[] { (QualityLevel.Fastest, "lowSky(Clone)"), (QualityLevel.Fast, "lowSky(Clone)"), (QualityLevel.Simple, "highSky(Clone)") };
        foreach (var (quality, sky) in cases)
        {
            // Resets per case so that clones and the quality setting from the previous case do not
            // carry over.
            Host.Reset();
            QualitySettings.currentLevel = quality;
            Host.LoadScene("proxies", () =>
            {
                Host.AddResource("sky", Host.Prefab("highSky"));
                Host.AddResource("sky_low", Host.Prefab("lowSky"));
                Host.AddResource("ui_MAC", Host.Prefab("macUi"));
                LevelScene.Make("skyProxy", Vector3.zero, null, typeof(GameSkyProxy)).GetComponent<GameSkyProxy>().prefabName = "sky";
                LevelScene.Make("uiProxy", Vector3.zero, null, typeof(GameInterfaceProxy)).GetComponent<GameInterfaceProxy>().prefabName = "ui";
            });
            Host.Step();
            Assert.Equal(sky, Child("skyProxy"));
            Assert.Equal("macUi(Clone)", Child("uiProxy"));
        }
    }

    [Fact]
    public void LevelStarts_OnTheSkyAloneInAnIntroScene_AndWaitsForTheNavButtonsInANavigationScene()
    {
        // Three set-ups are checked in turn. An intro scene starts with the interface proxy
        // switched off. A plain level without the interface does not start. A navigation scene
        // starts only once a _GameNavButtonsProxy appears and loads the "_MAC" nav buttons
        // resource.
        Level(() => { Settings().sceneType = SceneType.INTRO; GameObject.Find("_GameInterfaceProxy").active = false; });
        Host.Run(0.5f);
        Assert.True(Started());

        Host.Reset();
        Level(() => GameObject.Find("_GameInterfaceProxy").active = false);
        Host.Run(0.5f);
        Assert.False(Started());

        Host.Reset();
        Level(() => Settings().sceneType = SceneType.NAVIGATION);
        Host.Run(0.5f);
        Assert.False(Started());
        Host.AddResource("gamecomponents/_NavButtons_MAC", Host.Prefab("navButtons"));
        LevelScene.Make("_GameNavButtonsProxy", Vector3.zero, null, typeof(GameNavButtonsProxy)).GetComponent<GameNavButtonsProxy>().prefabName = "gamecomponents/_NavButtons";
        Host.Run(0.5f);
        Assert.Equal("navButtons(Clone)", Child("_GameNavButtonsProxy"));
        Assert.True(Started());
        NoErrors();
    }

    [Fact]
    public void Shooting_AClickLaunchesABallFromTheMainCameraAndCountsIt()
    {
        LevelScene.Load();
        Host.Run(1.5f);
        LevelScene.Click(Center);
        GameObject ball = GameObject.Find("ball(Clone)");
        Assert.NotNull(ball.GetComponent<Projectile>());
        // The ball is awake at launch and the shot count reaches 1.
        Assert.Equal(new Vector3(0, 2, -16), ball.transform.position);
        Assert.False(ball.rigidbody.IsSleeping());
        Assert.Equal(1, Shooter().getTotalShots());
        Host.Run(4.1f);
        // The comparison goes through UnityEngine.Object's ==, so a destroyed ball counts as null,
        // which Assert.Null would not detect. The ball is gone within 4.1 s.
        Assert.True(ball == null);
        NoErrors();
    }

    [Fact]
    public void Shooter_HoldsFireBeforeItActivates_OnceTheLevelIsOver_AndInASelectScene()
    {
        LevelScene.Load();
        Host.Run(0.5f);
        // At 0.5 s the shooter is not yet active, so this click is ignored. The 1 s run below
        // brings the total to 1.5 s.
        LevelScene.Click(Center);
        Assert.Equal(0, Shooter().getTotalShots());
        Host.Run(1f);
        // a device reports its touch as the mouse too: one shot
        Host.SetTouches(new Touch { fingerId = 1, position = Center, phase = TouchPhase.Began });
        Host.SetMouse(Center, true);
        Host.Step();
        Host.SetTouches(new Touch { fingerId = 1, position = Center, phase = TouchPhase.Ended });
        Host.SetMouse(Center, false);
        Host.Step();
        Host.SetTouches();
        Assert.Equal(1, Shooter().getTotalShots());
        // After endGameLose, clicks no longer fire.
        LevelScene.blockManager.endGameLose();
        LevelScene.Click(Center);
        Assert.Equal(1, Shooter().getTotalShots());

        Host.Reset();
        // In a SELECT scene a click makes neither a shot nor a ball.
        Level(() => Settings().sceneType = SceneType.SELECT);
        Host.Run(1.5f);
        LevelScene.Click(Center);
        Assert.Equal(0, Shooter().getTotalShots());
        Assert.Null(GameObject.Find("ball(Clone)"));
        NoErrors();
    }

    [Fact]
    public void AClickOnAButtonInFrontOfTheInterfaceCamera_DoesItsActionInsteadOfShooting()
    {
        // For each layer, a 4 x 4 button at the origin receives the Center click. On layers 10 and
        // 12 the click runs GoScene, loading navigation_MAC with no shot. On layer 11 the scene
        // stays and one shot is counted.
        foreach (int layer in new[] { 10, 12, 11 })
        {
            Host.Reset();
            Level(() =>
            {
                GameObject button = LevelScene.Make("button", Vector3.zero, null, typeof(MeshRenderer), typeof(BoxCollider), typeof(RollOverButton));
                button.layer = layer;
                button.transform.localScale = new Vector3(4, 4, 1);
                button.GetComponent<RollOverButton>().action = "GoScene";
            });
            Host.Run(1.5f);
            PeaShooter shooter = Shooter();
            LevelScene.Click(Center);
            bool onButton = layer != 11;
            Assert.Equal(onButton ? "navigation_MAC" : LevelScene.Name, Application.loadedLevelName);
            Assert.Equal(onButton ? 0 : 1, shooter.getTotalShots());
        }
        NoErrors();
    }

    [Fact]
    public void WithoutTimedBalls_OnlyTheBallsThatFellBelowMinus10AreCleanedUp()
    {
        // With ballUseTime off, balls do not expire with time, so the first ball survives 5 s.
        // Each ball dropped is removed within 1.2 s.
        Level(() => { Settings().ballUseTime = false; Settings().ballDieOnContact = true; });
        Host.Run(1.5f);
        GameObject first = Fire("first"), second = Fire("second");
        LevelScene.Collide(Fire("third"), LevelScene.homework[0]); // dies on contact
        Host.Run(5f);
        Assert.False(first == null);
        LevelScene.Drop(first);
        Host.Run(1.2f);
        Assert.True(first == null);
        Assert.False(second == null);
        LevelScene.Drop(second);
        Host.Run(1.2f);
        Assert.True(second == null);
        NoErrors();
    }

    [Fact]
    public void BallHits_TheBombBlockExplodesAndPushesTheOtherBlocks()
    {
        LevelScene.Load();
        Host.Run(1.5f);
        GameObject ball = Fire("shot");
        GameObject[] others = LevelScene.monsters.Concat(LevelScene.homework).ToArray();
        // Every other block sleeps before the hit. One step after the collision, the bomb and
        // explosion clones exist, the bomb block's renderer is off and its collider removed, and
        // every other block is awake.
        Assert.All(others, block => Assert.True(block.rigidbody.IsSleeping()));
        LevelScene.Collide(ball, LevelScene.bomb);
        Host.Step();
        Assert.NotNull(GameObject.Find("bomb(Clone)"));
        Assert.NotNull(GameObject.Find("explosion(Clone)"));
        Assert.False(LevelScene.bomb.renderer.enabled);
        Assert.True(LevelScene.bomb.GetComponent<Collider>() == null);
        Assert.All(others, block => Assert.False(block.rigidbody.IsSleeping()));
        NoErrors();
    }

    [Fact]
    public void DisabledBomb_DoesNotExplode_AndACaptureBallHitPassesTheHitOn()
    {
        GameObject capture = null;
        Level(() =>
        {
            capture = LevelScene.Make("capture", new Vector3(0, 6, 0), null, typeof(BoxCollider), typeof(CaptureBallHit));
            capture.GetComponent<CaptureBallHit>().proxyTarget = LevelScene.bomb.GetComponent<BombBlock>();
        });
        Host.Run(1.5f);
        GameObject ball = Fire("shot");
        BombBlock bomb = LevelScene.bomb.GetComponent<BombBlock>();
        // After disableBomb, a hit makes no clone and monster 0 stays asleep. After allowBomb, a
        // hit on the capture object at (0, 6, 0) is passed to its proxyTarget, the bomb, which
        // then explodes.
        bomb.disableBomb();
        LevelScene.Collide(ball, LevelScene.bomb);
        Host.Step();
        Assert.Null(GameObject.Find("bomb(Clone)"));
        Assert.True(LevelScene.bomb.renderer.enabled);
        Assert.True(LevelScene.monsters[0].rigidbody.IsSleeping());

        bomb.allowBomb();
        LevelScene.Collide(ball, capture);
        Host.Step();
        Assert.NotNull(GameObject.Find("bomb(Clone)"));
        Assert.False(LevelScene.monsters[0].rigidbody.IsSleeping());
        NoErrors();
    }

    [Fact]
    public void MonsterSwitch_TogglesOnEachHit_AndANonToggleStaysPutAfterOneHit()
    {
        MonsterSwitch toggle = null, once = null;
        Level(() =>
        {
            toggle = Switch<MonsterSwitch>("toggle", -6);
            once = Switch<MonsterSwitch>("once", 6);
            once.isToggle = false;
        });
        Host.Run(1.5f);
        GameObject ball = Fire("shot");
        // Each round hits both switches once. The toggle's activated reads false, true, false
        // after hits one to three, with onState following it and offState its opposite. The
        // non-toggle stays not activated with offState shown throughout.
        foreach (bool expected in new[] { false, true, false })
        {
            LevelScene.Collide(ball, toggle.gameObject);
            LevelScene.Collide(ball, once.gameObject);
            Assert.Equal(expected, toggle.activated);
            Assert.Equal(expected, toggle.onState.enabled);
            Assert.Equal(!expected, toggle.offState.enabled);
            Assert.False(once.activated);
            Assert.True(once.offState.enabled);
        }
        NoErrors();
    }

    [Fact]
    public void ToggleAnimationSwitch_PlaysItsAnimations_AndWithShootAchievementReportsTheHiddenSwitch()
    {
        ToggleAnimationSwitch plain = null, hidden = null;
        Level(() =>
        {
            plain = Switch<ToggleAnimationSwitch>("plain", -6);
            hidden = Switch<ToggleAnimationSwitch>("hidden", 6);
            // Both switches start not activated. Only plain gets an animation; only hidden reports
            // the hidden-switch achievement.
            plain.activated = hidden.activated = false;
            plain.animations = new[] { LevelScene.Make("door", Vector3.zero, null, typeof(Animation)).GetComponent<Animation>() };
            hidden.shootAchievement = true;
        });
        Host.Run(1.5f);
        GameObject ball = Fire("shot");
        LevelScene.Collide(ball, plain.gameObject);
        Assert.True(plain.activated);
        Assert.True(plain.animations[0].isPlaying);
        Assert.Equal(0f, PlayerPrefs.GetFloat("local_hidden_switch", 0));
        LevelScene.Collide(ball, hidden.gameObject);
        // The hidden switch's hit writes 100 to local_hidden_switch and puts the achievement name
        // on screen.
        Assert.Equal(100f, PlayerPrefs.GetFloat("local_hidden_switch", 0));
        Assert.Equal("Found a hidden switch", LevelScene.achievements.textName.text);
        NoErrors();
    }

    [Fact]
    public void ProjectileTrigger_SendsOnTriggerBallToWhatItEntered()
    {
        GameObject ball = LevelScene.Make("ball", Vector3.zero, null, typeof(Rigidbody), typeof(SphereCollider), typeof(Projectile));
        GameObject trigger = LevelScene.Make("trigger", Vector3.zero, null, typeof(BoxCollider), typeof(SceneHopperProbe));
        // OnTriggerEnter is sent directly with the trigger's collider, with no physics involved.
        // The probe on the trigger records the Projectile component it was handed.
        ball.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>());
        Assert.Equal(new object[] { ball.GetComponent<Projectile>() }, trigger.GetComponent<SceneHopperProbe>().got);
    }

    [Fact]
    public void LevelScoring_KnockingOffEveryMonsterWinsTheLevelWithItsStars()
    {
        // One shot with no homework lost, from no record, saves 3 stars and 1 best shot. It also
        // shows the win page and records progress of 5 toward zone 1.
        Play(0, 0, 1, 0);
        InGameBookController book = LevelScene.book;
        Assert.Equal(3, PlayerPrefs.GetInt("World1_level2_stars"));
        Assert.Equal(1, PlayerPrefs.GetInt("World1_level2_shots"));
        Assert.Equal("Excellent !", book.titleDisplay.text);
        Assert.Equal(">>>", book.startDisplay.text);
        Assert.Equal("shots fired = 1", book.smallText1.text);
        Assert.Equal("best for >>> = 1", book.smallText2.text);
        Assert.Equal("total > 3", book.totalStarsDisplay.text);
        Assert.True(book.nextButton.renderer.enabled);
        Assert.False(book.tryAgainButton.renderer.enabled);
        Assert.Equal(100f, PlayerPrefs.GetFloat("local_complete_level_three_stars"));
        Assert.Equal(5f, PlayerPrefs.GetFloat("local_complete_zone_1"));

        // a later block still moves: the win waits for it, 4 s at the most
        Host.Reset();
        LevelScene.Load();
        Host.Run(1.5f);
        // Waking homework 2 keeps a block moving. The level is not complete 2 s after the drops
        // but is complete by 4.5 s, inside the 4 s cap plus margin.
        LevelScene.homework[2].rigidbody.WakeUp();
        foreach (GameObject monster in LevelScene.monsters) LevelScene.Drop(monster);
        LevelScene.Drop(LevelScene.bomb);
        Host.Run(2f);
        Assert.False(LevelScene.blockManager.levelComplete);
        Host.Run(2.5f);
        Assert.True(LevelScene.blockManager.levelComplete);
        NoErrors();
    }

    [Fact]
    public void LosingHomework_FliesABadStarAndShowsTheLoss_AndLosingAllOfItLosesTheLevel()
    {
        TextDisplay starloss = null;
        Level(() =>
        {
            // Building LoseTextDisplay with a starloss child in the tweak gives the loss count a
            // display to write to.
            GameObject lose = LevelScene.Make("LoseTextDisplay", Vector3.zero, null);
            starloss = LevelScene.Make("starloss", Vector3.zero, lose.transform, typeof(TextDisplay)).GetComponent<TextDisplay>();
        });
        Host.Run(1.5f);
        LevelScene.Drop(LevelScene.homework[0]);
        Host.Step();
        GameObject star = GameObject.Find("homeWorkStar(Clone)");
        Vector3 target = star.GetComponent<BadStarDisplay>().targetLoc;
        // The bad star flies toward a fixed target and is nearer after 1 s. The star text changes
        // only after 2.3 s, once the star is gone.
        Assert.Equal(new Vector3(4.17f, 45f, 134f), target);
        float distance = Vector3.Distance(star.transform.position, target);
        Host.Run(1f);
        Assert.True(Vector3.Distance(star.transform.position, target) < distance);
        Assert.Equal("=1<", starloss.text);
        Assert.Equal(">>>", LevelScene.blockManager.starText.text);
        Host.Run(1.3f);
        Assert.Equal(">><", LevelScene.blockManager.starText.text);
        Assert.True(star == null);
        Assert.False(LevelScene.blockManager.levelComplete);

        // Losing the remaining two homework blocks, three in all, shows "=3<", the F page and
        // try-again, and marks the level complete.
        LevelScene.Drop(LevelScene.homework[1]);
        LevelScene.Drop(LevelScene.homework[2]);
        Host.Run(2.5f);
        InGameBookController book = LevelScene.book;
        Assert.Equal("=3<", starloss.text);
        Assert.Equal("<<<", LevelScene.blockManager.starText.text);
        Assert.Equal("You got an F", book.titleDisplay.text);
        Assert.True(book.tryAgainButton.renderer.enabled);
        Assert.False(book.nextButton.renderer.enabled);
        Assert.True(LevelScene.blockManager.levelComplete);
        NoErrors();
    }

    [Fact]
    public void SavedStars_AreThreeLessHomeworkLost_AndAWorseResultKeepsTheBetterOne()
    {
        // Losing 1 of 3 homework saves 3 - 1 = 2 stars. Losing 2 with 3 already saved earns 1
        // ("You Passed") but keeps 3. Losing none with 1 saved replaces it with 3.
        Play(0, 0, 1, 1);
        Assert.Equal(2, PlayerPrefs.GetInt("World1_level2_stars"));
        Assert.Equal("Well done !", LevelScene.book.titleDisplay.text);
        Play(3, 0, 1, 2);
        Assert.Equal(3, PlayerPrefs.GetInt("World1_level2_stars"));
        Assert.Equal("You Passed", LevelScene.book.titleDisplay.text);
        Play(1, 0, 1, 0);
        Assert.Equal(3, PlayerPrefs.GetInt("World1_level2_stars"));
        NoErrors();
    }

    [Fact]
    public void BestShots_AreKeptOnlyWithNoHomeworkLostAndAFewerCount()
    {
        // 2 shots replace a saved best of 5, and 2 shots do not replace a best of 1. With a
        // homework block lost, the saved 5 stays even though 2 is fewer.
        Play(0, 5, 2, 0);
        Assert.Equal(2, PlayerPrefs.GetInt("World1_level2_shots"));
        Assert.Equal("best for >>> = 2", LevelScene.book.smallText2.text);
        Play(0, 1, 2, 0);
        Assert.Equal(1, PlayerPrefs.GetInt("World1_level2_shots"));
        Play(0, 5, 2, 1);
        Assert.Equal(5, PlayerPrefs.GetInt("World1_level2_shots"));
        Assert.Equal("shots fired = 2", LevelScene.book.smallText1.text);
        NoErrors();
    }

    [Fact]
    public void ThreeHundredShots_ReportShoot300()
    {
        // 299 shots leave local_shoot_300 unset; the 300th shot reports it at 100.
        Play(0, 0, 299, 0);
        Assert.Equal(0f, PlayerPrefs.GetFloat("local_shoot_300", 0));
        Play(0, 0, 300, 0);
        Assert.Equal("shots fired = 300", LevelScene.book.smallText1.text);
        Assert.Equal(100f, PlayerPrefs.GetFloat("local_shoot_300", 0));
        NoErrors();
    }

    [Fact]
    public void ShakeRestart_ReloadsTheLevelOnlyOnAShake_ThroughTheSceneHopperWhenThereIsOne()
    {
        LevelScene.Load();
        Host.Run(1.5f);
        MonsterBlocks game = GameObject.Find("_GameEngine").GetComponent<MonsterBlocks>();
        // A y acceleration of -2.5 does not restart the level but -2.6 does, so the threshold lies
        // between them. An x value of 3 also triggers.
        Host.acceleration = new Vector3(0, -2.5f, 0);
        game.checkShakeRestart();
        Host.Step();
        Assert.NotNull(GameObject.Find("_GameEngine"));
        Host.acceleration = new Vector3(0, -2.6f, 0);
        game.checkShakeRestart();
        Host.Step();
        Assert.Null(GameObject.Find("_GameEngine"));
        Assert.Equal(LevelScene.Name, Application.loadedLevelName);

        Host.Reset();
        LevelScene.Load();
        // With a SceneHopper, the restart goes to the hopper as the level's name and _GameEngine
        // stays in the scene.
        SceneHopperProbe hopper = LevelScene.Make("SceneHopper", Vector3.zero, null, typeof(SceneHopperProbe)).GetComponent<SceneHopperProbe>();
        Host.Run(1.5f);
        Host.acceleration = new Vector3(3, 0, 0);
        GameObject.Find("_GameEngine").GetComponent<MonsterBlocks>().checkShakeRestart();
        Host.Step();
        Assert.NotNull(GameObject.Find("_GameEngine"));
        Assert.Equal(new object[] { LevelScene.Name }, hopper.got);
        NoErrors();
    }
}
