/*
 * xUnit tests of the menus, buttons, achievements and help features. Each builds its scene through
 * LevelScene on Host, then drives it with presses, clicks, drags, ball collisions and simulated
 * time. Level loads a scene with test-specific objects and runs it 1.5 s. SelectScene, NavScene,
 * BookScene and HelpScene add the level-select blocks, the world navigation, the score book's
 * buttons or the tutorial isolation on top of Level. Button puts buttons on layer 10, and Ui turns
 * their position into the screen point a click needs. Results are read from text, PlayerPrefs
 * keys, layers and the loaded level name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestSetup;

public class MenuTests : IDisposable
{
    /// <summary>
    /// Counts goSelectedAd calls. It is placed on the AdButton's parent so the test can see the
    /// button's message arrive there.
    /// </summary>
    public class AdProbe : MonoBehaviour
    {
        public int ads;
        public void goSelectedAd() { ads++; }
    }

    /// <summary>
    /// xUnit makes a new MenuTests per test, so Host is reset before each one.
    /// </summary>
    public MenuTests() { Host.Reset(); }

    /// <summary>
    /// gamePlayType is static and outlives the test instance, so it is put back to IOS after every
    /// test.
    /// </summary>
    public void Dispose() { AchievementHandler.gamePlayType = GamePlayType.IOS; }

    static GameObject Make(string name, Vector3 position, Transform parent, params Type[] types)
    {
        return LevelScene.Make(name, position, parent, types);
    }

    // The example's level scene, with the scene type and extra objects of the test, played until ready.
    static void Level(Action<LevelSettings> extra, string name = LevelScene.Name)
    {
        Host.LoadScene(name, () =>
        {
            LevelScene.Build();
            extra(GameObject.Find("_Settings").GetComponent<LevelSettings>());
        });
        Host.Run(1.5f);
    }

    /// <summary>
    /// Layer 10 is one of the layers on which a click reaches a button instead of firing.
    /// </summary>
    static T Button<T>(Vector3 position, Transform parent = null) where T : RollOverButton
    {
        GameObject go = Make(typeof(T).Name, position, parent, typeof(MeshRenderer), typeof(BoxCollider), typeof(T));
        go.layer = 10;
        return go.GetComponent<T>();
    }

    /// <summary>
    /// Projects through the InterfaceCamera to a viewport point and scales it by the screen size. A
    /// button at the viewport's middle maps to half of Screen.width and half of Screen.height.
    /// </summary>
    static Vector2 Ui(Component c)
    {
        Vector3 v = GameObject.Find("InterfaceCamera").GetComponent<Camera>().WorldToViewportPoint(c.transform.position);
        return new Vector2(v.x * Screen.width, v.y * Screen.height);
    }

    /// <summary>
    /// Takes three frames at y = 384: press at fromX, move to toX still held, then release at toX.
    /// </summary>
    static void Drag(float fromX, float toX)
    {
        Host.SetMouse(new Vector2(fromX, 384), true); Host.Step();
        Host.SetMouse(new Vector2(toX, 384), true); Host.Step();
        Host.SetMouse(new Vector2(toX, 384), false); Host.Step();
    }

    /// <summary>
    /// A bare projectile that is never fired, used only as the ball in LevelScene.Collide.
    /// </summary>
    static GameObject Ball()
    {
        return Make("testBall", Vector3.zero, null, typeof(Rigidbody), typeof(SphereCollider), typeof(Projectile));
    }

    /// <summary>
    /// Casts each TextModel letter id to a char, so a block's label compares as a plain string.
    /// </summary>
    static string Letters(Component block)
    {
        return new string(block.GetComponent<TextModel>().letters.Select(l => (char)l.id).ToArray());
    }

    // A level-select scene of world 1 with the blocks of the given levels, placed where they number themselves.
    static LevelSelectBlock[] SelectScene(params int[] levels)
    {
        List<LevelSelectBlock> blocks = new List<LevelSelectBlock>();
        Level(s =>
        {
            s.sceneType = SceneType.SELECT;
            s.isLevelDisplay = true;
            s.useMainSceneRayCast = true;
            foreach (int level in levels)
            {
                // Four blocks per row, 2 apart, from x = 4 leftward, with rows 2 apart downward
                // from y = 9. Level 1 is at (4, 9), level 2 at (2, 9) and level 5 at (4, 7).
                Vector3 position = new Vector3(4 - 2 * ((level - 1) % 4), 9 - 2 * ((level - 1) / 4), 0);
                GameObject go = Make("level" + level, position, null, typeof(Rigidbody), typeof(BoxCollider), typeof(LevelSelectBlock));
                LevelSelectBlock block = go.GetComponent<LevelSelectBlock>();
                block.onSkin = Make("on", position, go.transform, typeof(MeshRenderer)).renderer;
                block.offSkin = Make("off", position, go.transform, typeof(MeshRenderer)).renderer;
                block.lockedSkin = Make("locked", position, go.transform, typeof(MeshRenderer)).renderer;
                block.completeSkin = Make("complete", position, go.transform, typeof(MeshRenderer)).renderer;
                blocks.Add(block);
            }
        }, "levelSelect001");
        return blocks.ToArray();
    }

    [Fact]
    public void LevelSelect_ShowsProgressAndATouchLoadsTheLevel()
    {
        PlayerPrefs.SetInt("World1_level1_stars", 2);
        LevelSelectBlock[] blocks = SelectScene(1, 2, 3);
        Assert.Equal("1>><", Letters(blocks[0]));
        Assert.Equal("2,,,", Letters(blocks[1]));
        Assert.Equal("3?", Letters(blocks[2]));

        // A press with no release already loads the level.
        Host.SetMouse(LevelScene.ScreenPoint(blocks[1].transform.position), true);
        Host.Step();
        Assert.Equal("scene002", Application.loadedLevelName);
        // Loading level 2 also stores the following scene as nextLevel and the level's play
        // definition.
        Assert.Equal("scene003", PlayerPrefs.GetString("nextLevel"));
        Assert.Equal("World1_level2", PlayerPrefs.GetString("gamePlayDefinition"));
        NoErrors();
    }

    [Fact]
    public void LevelSelect_LockedLevelStaysShut_LevelOneIsOpen_OneHitLoadsOnce_LastLevelLeadsToNextWorld()
    {
        // Level 1's lock key is set, yet level 1 opens and the key reads 0 afterwards. Level 2
        // reads "2?" despite its 3 saved stars, as locked level 3 did in the test above.
        PlayerPrefs.SetInt("World1_level1_locked", 1);
        PlayerPrefs.SetInt("World1_level2_stars", 3);
        LevelSelectBlock[] blocks = SelectScene(1, 2, 3);
        Assert.Equal("1,,,", Letters(blocks[0]));
        Assert.Equal(0, PlayerPrefs.GetInt("World1_level1_locked"));
        Assert.Equal("2?", Letters(blocks[1]));
        Assert.Equal("3,,,", Letters(blocks[2]));

        // A ball hit and a click on the locked block still leave levelSelect001 after 1.2 s.
        LevelScene.Collide(Ball(), blocks[1].gameObject);
        LevelScene.Click(LevelScene.ScreenPoint(blocks[1].transform.position));
        Host.Run(1.2f);
        Assert.Equal("levelSelect001", Application.loadedLevelName);

        // Two hits follow; only the first, on level 3, loads. With level 3 the last block here,
        // nextLevel becomes scene101.
        LevelScene.Collide(Ball(), blocks[2].gameObject);
        LevelScene.Collide(Ball(), blocks[0].gameObject);
        Host.Run(1.1f);
        Assert.Equal("scene003", Application.loadedLevelName);
        Assert.Equal("scene101", PlayerPrefs.GetString("nextLevel"));
        Assert.Equal("World1_level3", PlayerPrefs.GetString("gamePlayDefinition"));
        NoErrors();
    }

    // The navigation scene: three worlds 22 apart, each a NavigationBlock with a padlock, and the view's slider.
    static NavigationBlock[] NavScene()
    {
        // Sets all 17 level keys of world 1 to 3 stars; the tests then find world 1 movable and
        // worlds 2 and 3 kinematic.
        for (int i = 1; i <= 17; i++) PlayerPrefs.SetInt("World1_level" + i + "_stars", 3);
        List<NavigationBlock> blocks = new List<NavigationBlock>();
        Level(s =>
        {
            s.sceneType = SceneType.NAVIGATION;
            Make("_GameNavButtonsProxy", Vector3.zero, null, typeof(GameNavButtonsProxy));
            // the slider lifts itself by 100 when it starts, to lie before the interface camera
            GameObject slider = Make("ThumbSliderObject", new Vector3(0, 100, 0), null, typeof(BoxCollider), typeof(ThumbSlider));
            slider.layer = 10;
            slider.transform.localScale = new Vector3(40, 30, 1);
            // the controller starts before the padlocks
            GameObject nav = Make("_Navigation", Vector3.zero, null, typeof(NavigationController));
            for (int world = 1; world <= 3; world++)
            {
                // Worlds sit at x = 0, -22 and -44, each with a padlock child at y = 7.
                GameObject go = Make("world" + world, new Vector3(-22 * (world - 1), 1, 0), nav.transform, typeof(Rigidbody), typeof(BoxCollider), typeof(NavigationBlock));
                go.GetComponent<NavigationBlock>().targetDestination = world;
                Make("padlock", new Vector3(-22 * (world - 1), 7, -1), go.transform, typeof(PadLockController));
                blocks.Add(go.GetComponent<NavigationBlock>());
            }
        }, "navigation_MAC");
        return blocks.ToArray();
    }

    static float PadLockY(NavigationBlock block)
    {
        return block.GetComponentInChildren(typeof(PadLockController)).transform.position.y;
    }

    [Fact]
    public void WorldNavigation_UnlocksBySlidesToAndLoadsTheWorld()
    {
        NavigationBlock[] worlds = NavScene();
        Assert.False(worlds[0].rigidbody.isKinematic);
        Assert.True(worlds[1].rigidbody.isKinematic);
        // World 2's padlock ends at 107 while world 3's stays at 7.
        Assert.Equal(107f, PadLockY(worlds[1]));
        Assert.True(worlds[2].rigidbody.isKinematic);
        Assert.Equal(7f, PadLockY(worlds[2]));

        // Dragging 400 pixels left brings the camera to x = -22, the second world. A ball hit
        // there loads levelSelect002 after 0.7 s and stores "World2_level".
        Drag(700, 300);
        Host.Run(2f);
        Assert.Equal(-22f, Camera.main.transform.position.x, 3);
        LevelScene.Collide(Ball(), worlds[1].gameObject);
        Host.Run(0.7f);
        Assert.Equal("levelSelect002", Application.loadedLevelName);
        Assert.Equal("World2_level", PlayerPrefs.GetString("currentGameWorld"));

        // reopened, the view returns to the kept world and only it can be hit
        worlds = NavScene();
        Host.Run(2f);
        Assert.Equal(-22f, Camera.main.transform.position.x, 3);
        LevelScene.Collide(Ball(), worlds[0].gameObject);
        Host.Run(0.7f);
        Assert.Equal("navigation_MAC", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void Navigation_OnlyTheNearestUnlockedWorldMovesAndLoads()
    {
        NavigationBlock[] worlds = NavScene();
        // Dragging 700 pixels left reaches x = -44, the third world. Every world is then
        // kinematic, and hits on worlds 3 and 1 load nothing.
        Drag(700, 0);
        Host.Run(2f);
        Assert.Equal(-44f, Camera.main.transform.position.x, 3);
        Assert.All(worlds, w => Assert.True(w.rigidbody.isKinematic));
        LevelScene.Collide(Ball(), worlds[2].gameObject);
        LevelScene.Collide(Ball(), worlds[0].gameObject);
        Host.Run(1f);
        Assert.Equal("navigation_MAC", Application.loadedLevelName);

        // Dragging 250 pixels right returns to x = -22. World 2 is movable again while world 1
        // stays kinematic.
        Drag(300, 550);
        Host.Run(2f);
        Assert.Equal(-22f, Camera.main.transform.position.x, 3);
        Assert.False(worlds[1].rigidbody.isKinematic);
        Assert.True(worlds[0].rigidbody.isKinematic);
        NoErrors();
    }

    [Fact]
    public void Achievements_ReportKeepsProgressAndShowsIt()
    {
        LevelScene.Load();
        Host.Run(1.5f);
        // A report with no amount stores 100 and shows the title and name at once.
        AchievementHandler.ReportAchievement(GCACHIEVEMENTS.TRAINING);
        Assert.Equal(100f, PlayerPrefs.GetFloat("local_complete_train_levels"));
        Assert.Equal("> New Achievement >", LevelScene.achievements.textTitle.text);
        Assert.Equal("Training complete", LevelScene.achievements.textName.text);
        NoErrors();
    }

    [Fact]
    public void Achievements_ProgressNeverDrops_SecondOneWaitsItsTurn()
    {
        LevelScene.Load();
        Host.Run(1.5f);
        // Progress keeps its highest value: 40 then 20 leaves 40. A partial report shows no text.
        AchievementHandler.ReportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_2, 40f);
        AchievementHandler.ReportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_2, 20f);
        Assert.Equal(40f, PlayerPrefs.GetFloat("local_unlock_zone_2"));
        Assert.Equal(string.Empty, LevelScene.achievements.textName.text);

        // The second full report waits while the first is shown. Its name appears only after 3.7
        // s.
        AchievementHandler.ReportAchievement(GCACHIEVEMENTS.TRAINING);
        AchievementHandler.ReportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_2);
        Assert.Equal(100f, PlayerPrefs.GetFloat("local_unlock_zone_2"));
        Assert.Equal("Training complete", LevelScene.achievements.textName.text);
        Host.Run(3.7f);
        Assert.Equal("Grade 2 unlocked", LevelScene.achievements.textName.text);
        NoErrors();
    }

    [Fact]
    public void Achievements_AllZonesLoadTheCompletionScenes()
    {
        LevelScene.Load();
        Host.Run(1.5f);
        // With zones 1 to 3 at 100, zone 4 at 90 loads nothing. At full completion the "completed"
        // scene loads.
        for (int zone = 1; zone <= 3; zone++) PlayerPrefs.SetFloat("local_complete_zone_" + zone, 100f);
        AchievementHandler.ReportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_4, 90f);
        Host.Step();
        Assert.Equal(LevelScene.Name, Application.loadedLevelName);
        AchievementHandler.ReportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_4);
        Host.Step();
        Assert.Equal("completed", Application.loadedLevelName);

        // winning a level of world 4 by play completes that zone, both ways
        for (int zone = 1; zone <= 3; zone++) PlayerPrefs.SetFloat("local_complete_zone_" + zone + "_full", 100f);
        PlayerPrefs.SetFloat("local_complete_zone_4", 0f);
        for (int level = 1; level <= 20; level++) PlayerPrefs.SetInt("World4_level" + level + "_stars", 3);
        Level(s =>
        {
            s.levelWorld = 4;
            // Gives world 4 a LevelNames entry under _LevelNames.
            Make("4", Vector3.zero, GameObject.Find("_LevelNames").transform, typeof(LevelNames));
        });
        LevelScene.blockManager.winLevel();
        Host.Step();
        Assert.Equal(100f, PlayerPrefs.GetFloat("local_complete_zone_4"));
        Assert.Equal("completed100p", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void Achievements_LiteNamesTheZoneAndShotsAndCompletesOnZoneOne()
    {
        Host.LoadScene(LevelScene.Name, () =>
        {
            LevelScene.Build();
            // forceType IOS_LITE makes the reports use the "_xmas" keys and the Lite names checked
            // below.
            LevelScene.achievements.forceType = GamePlayType.IOS_LITE;
        });
        AchievementHandler.DefaultHandler();
        Host.Run(1.5f);
        LevelScene.book.setShotsTaken(300, 300, true);
        Assert.Equal(100f, PlayerPrefs.GetFloat("local_shoot_300_xmas"));
        Assert.Equal("shot 300 balls", LevelScene.achievements.textName.text);
        // The 3.7 s wait lets the shot achievement's display finish, so the zone 1 name shows at
        // once.
        Host.Run(3.7f);
        AchievementHandler.ReportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_1);
        Assert.Equal(100f, PlayerPrefs.GetFloat("local_complete_zone_1_xmas"));
        Assert.Equal("Lite complete", LevelScene.achievements.textName.text);
        Host.Step();
        Assert.Equal("completed_LITE", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void Achievements_DisplayersShowDoneAndNotDone_TotalStarsShown()
    {
        // One achievement is done and the other not. Stars in different worlds add up: 3 + 2 = 5
        // for "total>5", read through LevelNames "1" and "2".
        PlayerPrefs.SetFloat("local_hidden_switch", 100f);
        PlayerPrefs.SetInt("World1_level1_stars", 3);
        PlayerPrefs.SetInt("World2_level5_stars", 2);
        AchievementDisplayer[] shown = new AchievementDisplayer[2];
        DisplayTotalStars total = null;
        Host.LoadScene("achievements", () =>
        {
            GameObject engine = Make("_GameEngine", Vector3.zero, null, typeof(ScoreData));
            GameObject names = Make("_LevelNames", Vector3.zero, engine.transform);
            Make("1", Vector3.zero, names.transform, typeof(LevelNames));
            Make("2", Vector3.zero, names.transform, typeof(LevelNames));
            GCACHIEVEMENTS[] achievements = { GCACHIEVEMENTS.HIDDEN_SWITCH, GCACHIEVEMENTS.UNLOCK_ZONE_2 };
            for (int i = 0; i < 2; i++)
            {
                shown[i] = Make("displayer" + i, Vector3.zero, null, typeof(AchievementDisplayer)).GetComponent<AchievementDisplayer>();
                shown[i].achievement = achievements[i];
                shown[i].title = Make("title", Vector3.zero, shown[i].transform, typeof(TextDisplay)).GetComponent<TextDisplay>();
                shown[i].content = Make("content", Vector3.zero, shown[i].transform, typeof(TextDisplay)).GetComponent<TextDisplay>();
                shown[i].tick = Make("tick", Vector3.zero, shown[i].transform, typeof(MeshRenderer)).renderer;
            }
            total = Make("total", Vector3.zero, null, typeof(TextDisplay), typeof(DisplayTotalStars)).GetComponent<DisplayTotalStars>();
            total.myText = total.GetComponent<TextDisplay>();
            total.scoreData = engine.GetComponent<ScoreData>();
        });
        Host.Step();
        Assert.Equal("> Complete >", shown[0].title.text);
        Assert.Equal("Found a hidden switch", shown[0].content.text);
        Assert.True(shown[0].tick.enabled);
        Assert.Equal(",            ?", shown[1].title.text);
        Assert.Equal("Unlock Grade 2", shown[1].content.text);
        Assert.False(shown[1].tick.enabled);
        Assert.Equal("total>5", total.myText.text);
        NoErrors();
    }

    [Fact]
    public void Buttons_ATouchRollsOverAndTheReleaseActs()
    {
        GoSceneButton button = null;
        Level(s =>
        {
            button = Button<GoSceneButton>(new Vector3(-3, 2, 0));
            button.destinationScene = "FirstScreenMainGame";
        });
        // Pressing on the button scales it to 1.2 without acting; releasing on it loads the
        // destination.
        Host.SetMouse(Ui(button), true);
        Host.Step();
        Assert.Equal(1.2f, button.transform.localScale.x, 3);
        Assert.Equal(LevelScene.Name, Application.loadedLevelName);
        Host.SetMouse(Ui(button), false);
        Host.Step();
        Assert.Equal("FirstScreenMainGame", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void Buttons_ReleaseAfterRollingOffDoesNothing_GoSceneUsesTheSceneHopper()
    {
        GoSceneButton button = null;
        SceneHopperProbe hopper = null;
        Level(s =>
        {
            button = Button<GoSceneButton>(new Vector3(-3, 2, 0));
            hopper = Make("SceneHopper", Vector3.zero, null, typeof(SceneHopperProbe)).GetComponent<SceneHopperProbe>();
        });
        // Moving off while held scales the button back to 1, and a later release on it does
        // nothing. A press on it with the release elsewhere does nothing either.
        Host.SetMouse(Ui(button), true); Host.Step();
        Host.SetMouse(new Vector2(900, 100), true); Host.Step();
        Assert.Equal(1f, button.transform.localScale.x, 3);
        Host.SetMouse(Ui(button), false); Host.Step();
        Assert.Empty(hopper.got);
        Host.SetMouse(Ui(button), true); Host.Step();
        Host.SetMouse(new Vector2(900, 100), false); Host.Step();
        Assert.Empty(hopper.got);
        Assert.Equal(1f, button.transform.localScale.x, 3);

        // With no destinationScene set, a full click hands "navigation_MAC" to the hopper and
        // leaves the scene as it is.
        LevelScene.Click(Ui(button));
        Assert.Equal(new object[] { "navigation_MAC" }, hopper.got);
        Assert.Equal(LevelScene.Name, Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void Buttons_ExitQuits_BannerScrollsAndOpensTheStoreOncePerTwoSeconds_AdTellsItsParents()
    {
        ExitButton exit = null;
        BannerScroller banner = null;
        AdButton ad = null;
        Level(s =>
        {
            exit = Button<ExitButton>(new Vector3(-3, 2, 0));
            banner = Button<BannerScroller>(new Vector3(0, 2, 0));
            banner.scrollA = Make("bannerA", new Vector3(0, 5, 0), null).transform;
            banner.scrollB = Make("bannerB", new Vector3(0, 5, 0), null).transform;
            ad = Button<AdButton>(new Vector3(3, 2, 0), Make("adPanel", Vector3.zero, null, typeof(AdProbe)).transform);
        });
        // ExitButton's click sets Host.quit.
        LevelScene.Click(Ui(exit));
        Assert.True(Host.quit);

        // scrollA moves 5 units left in one second, and scrollB keeps 48.93 behind it.
        float start = banner.scrollA.position.x;
        Host.Run(1f);
        Assert.Equal(start - 5f, banner.scrollA.position.x, 2);
        Assert.Equal(banner.scrollA.position.x - 48.93f, banner.scrollB.position.x, 2);

        // A second click right away opens nothing. After 2 s a click opens the URL again.
        LevelScene.Click(Ui(banner));
        Assert.StartsWith("itms-apps://", Application.openedURL);
        Application.openedURL = null;
        LevelScene.Click(Ui(banner));
        Assert.Null(Application.openedURL);
        Host.Run(2f);
        LevelScene.Click(Ui(banner));
        Assert.StartsWith("itms-apps://", Application.openedURL);

        // The ad button's click reaches the AdProbe on its parent once.
        LevelScene.Click(Ui(ad));
        Assert.Equal(1, ad.transform.parent.GetComponent<AdProbe>().ads);
        NoErrors();
    }

    // The level scene with the score book's buttons apart, on the interface layer, and a wipe button.
    static WipeScoresButton BookScene()
    {
        // Moves the book's next and replay buttons apart and onto layer 10, so each click finds
        // exactly one of them.
        WipeScoresButton wipe = null;
        Level(s =>
        {
            wipe = Button<WipeScoresButton>(new Vector3(3, 2, 0));
            wipe.scoreData = LevelScene.blockManager.scoreData;
            LevelScene.book.nextButton.transform.position = new Vector3(-1, -1, 0);
            LevelScene.book.replayButton.transform.position = new Vector3(1, -1, 0);
            LevelScene.book.nextButton.gameObject.layer = 10;
            LevelScene.book.replayButton.gameObject.layer = 10;
        });
        return wipe;
    }

    [Fact]
    public void Buttons_WipeClearsAllStars_BookNextGoesOnAndReplayRestarts()
    {
        // After the wipe, stored stars read 0 rather than missing. Level 3's lock key becomes 1,
        // and level 1 gets no lock key.
        PlayerPrefs.SetInt("World1_level1_stars", 3);
        PlayerPrefs.SetInt("World1_level3_stars", 2);
        PlayerPrefs.SetInt("World1_level3_locked", 0);
        PlayerPrefs.SetString("nextLevel", "scene003");
        WipeScoresButton wipe = BookScene();
        LevelScene.Click(Ui(wipe));
        Assert.Equal(0, PlayerPrefs.GetInt("World1_level1_stars", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("World1_level3_stars", -1));
        Assert.Equal(1, PlayerPrefs.GetInt("World1_level3_locked"));
        Assert.Equal(-1, PlayerPrefs.GetInt("World1_level1_locked", -1));

        // After a win and 1.2 s, next loads the stored nextLevel.
        LevelScene.blockManager.winLevel();
        Host.Run(1.2f);
        LevelScene.Click(Ui(LevelScene.book.nextButton));
        Assert.Equal("scene003", Application.loadedLevelName);

        // BookScene loads the level again. Replay then reloads it, and the old blockManager counts
        // as destroyed.
        BookScene();
        LevelScene.blockManager.winLevel();
        Host.Run(1.2f);
        LevelScene.Click(Ui(LevelScene.book.replayButton));
        Assert.Equal(LevelScene.Name, Application.loadedLevelName);
        Assert.True(LevelScene.blockManager == null);
        NoErrors();
    }

    // A level with the help button, the tutorial's isolation switch with two messages, and the isolation camera when asked.
    static HelpButton HelpScene(bool isolationCamera = true)
    {
        // The two messages sit under the TutorialCameraSwitch. Without isolationCamera, no
        // _IsolationCamera is built and the help run is expected to make one.
        HelpButton help = null;
        Level(s =>
        {
            help = Button<HelpButton>(new Vector3(3, 2, 0));
            GameObject isolation = Make("TutorialCameraSwitch", Vector3.zero, null, typeof(ToggleIsolation));
            Make("message1", new Vector3(0, 0, 5), isolation.transform, typeof(TweenController));
            Make("message2", new Vector3(0, 0, 5), isolation.transform, typeof(TweenController));
            if (!isolationCamera) return;
            GameObject isoCamera = Make("_IsolationCamera", Vector3.zero, null, typeof(IsolationCamera));
            isoCamera.GetComponent<IsolationCamera>().isolationCamera = Make("isolationView", Vector3.zero, isoCamera.transform, typeof(Camera)).GetComponent<Camera>();
        });
        return help;
    }

    /// <summary>
    /// Clicks at (512, 300) and returns the shooter's running total, so 0 means shots are blocked.
    /// </summary>
    static int Shoot()
    {
        LevelScene.Click(new Vector2(512, 300));
        return GameObject.Find("_LevelShooter").GetComponent<PeaShooter>().getTotalShots();
    }

    static int[] Layers(GameObject[] blocks)
    {
        return blocks.Select(b => b.layer).ToArray();
    }

    [Fact]
    public void Help_IsolatesMonstersThenHomeworkWithTheShooterOff()
    {
        HelpButton help = HelpScene();
        GameObject[] messages = { GameObject.Find("message1"), GameObject.Find("message2") };
        Camera view = GameObject.Find("isolationView").GetComponent<Camera>();
        // The help runs in 3 s phases. First message 1 shows with shots blocked. Then monsters go
        // to layer 12 with the view on and message 2 showing. Then homework goes to 12 instead.
        // Finally every block is back on layer 0, the view is off and a shot counts.
        LevelScene.Click(Ui(help));
        Assert.True(messages[0].active);
        Assert.False(messages[1].active);
        Assert.Equal(0, Shoot());

        Host.Run(3f);
        Assert.Equal(new[] { 12, 12 }, Layers(LevelScene.monsters));
        Assert.Equal(new[] { 0, 0, 0 }, Layers(LevelScene.homework));
        Assert.True(view.enabled);
        Assert.True(messages[1].active);

        Host.Run(3f);
        Assert.Equal(new[] { 0, 0 }, Layers(LevelScene.monsters));
        Assert.Equal(new[] { 12, 12, 12 }, Layers(LevelScene.homework));
        Assert.Equal(0, Shoot());

        Host.Run(3f);
        Assert.Equal(new[] { 0, 0, 0 }, Layers(LevelScene.homework));
        Assert.False(view.enabled);
        Assert.Equal(1, Shoot());
        NoErrors();
    }

    [Fact]
    public void Help_AFallenMonsterDoesNotHideTheLiveOne_WithTheIsolationCameraItMakes()
    {
        HelpButton help = HelpScene(false);
        // Monster 0 is destroyed within 1.2 s. Help still puts the remaining monster on layer 12
        // and leaves an enabled _IsolationCamera.
        LevelScene.Drop(LevelScene.monsters[0]);
        Host.Run(1.2f);
        Assert.True(LevelScene.monsters[0] == null);
        LevelScene.Click(Ui(help));
        Host.Run(3f);
        Assert.Equal(12, LevelScene.monsters[1].layer);
        Assert.True(GameObject.Find("_IsolationCamera").camera.enabled);
        NoErrors();
    }

    [Fact]
    public void Help_ButtonHidesOutsideLevels_RestartReloadsTheLevel()
    {
        HelpButton help = null;
        // Only a LEVEL scene keeps the help button's renderer and collider enabled. The loop ends
        // on LEVEL, so help is that scene's button.
        foreach (SceneType type in new[] { SceneType.SELECT, SceneType.INTRO, SceneType.NAVIGATION, SceneType.LEVEL })
        {
            Host.LoadScene("scene001", () =>
            {
                Make("_Settings", Vector3.zero, null, typeof(LevelSettings)).GetComponent<LevelSettings>().sceneType = type;
                help = Button<HelpButton>(Vector3.zero);
            });
            Host.Step();
            Assert.Equal(type == SceneType.LEVEL, help.renderer.enabled);
            Assert.Equal(type == SceneType.LEVEL, help.GetComponent<Collider>().enabled);
        }
        help.restartLevel();
        Host.Step();
        // restartLevel reloads scene001, which destroys the old button.
        Assert.Equal("scene001", Application.loadedLevelName);
        Assert.True(help == null);
        NoErrors();
    }

    [Fact]
    public void Help_PointerHandTurnsTheViewThenAllowsShots()
    {
        ThumbSlider slider = null;
        GameObject hand = null;
        Level(s =>
        {
            // The hand starts at x = 3.3. After 1.7 s the view is at -90 degrees, the camera is 16
            // from x = 0 and shots are blocked. After 2.5 s more the hand is inactive and a shot
            // counts.
            slider = Make("ThumbSliderObject", Vector3.zero, null, typeof(ThumbSlider)).GetComponent<ThumbSlider>();
            hand = Make("hand", new Vector3(3.3f, 0, 0), null, typeof(PointerHelper));
            hand.GetComponent<PointerHelper>().handTransform = hand.transform;
            hand.GetComponent<PointerHelper>().viewController = slider;
        });
        Host.Run(1.7f);
        Assert.Equal(-90f, slider.viewRotation, 2);
        Assert.Equal(16f, Math.Abs(Camera.main.transform.position.x), 2);
        Assert.Equal(0, Shoot());

        Host.Run(2.5f);
        Assert.False(hand.active);
        Assert.Equal(1, Shoot());
        NoErrors();
    }

    [Fact]
    public void Help_HintsShowAfterTheirDelayAndHideOnAShotOrATouch()
    {
        GameObject tap = null, swipe = null;
        Level(s =>
        {
            tap = Make("tapHint", Vector3.zero, null, typeof(MeshRenderer), typeof(TapHelper));
            swipe = Make("swipeHint", Vector3.zero, null, typeof(MeshRenderer), typeof(SwipeHelper));
        });
        // Both hints start hidden. After 1.5 s both show at scale 1. A shot and a held touch then
        // hide them within 0.5 s.
        Assert.False(tap.renderer.enabled);
        Host.Run(1.5f);
        Assert.True(tap.renderer.enabled && swipe.renderer.enabled);
        Assert.Equal(1f, tap.transform.localScale.x, 3);
        Shoot();
        Host.SetTouches(new Touch { fingerId = 1, position = new Vector2(10, 10), phase = TouchPhase.Stationary });
        Host.Run(0.5f);
        Assert.False(tap.renderer.enabled || swipe.renderer.enabled);
        NoErrors();
    }
}
