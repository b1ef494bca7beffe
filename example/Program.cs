using System;
using UnityEngine;

// The start: plays level 2 of world 1 on the engine stand-in, as the Unity host would, and prints what the game computed.
public static class Program
{
    public static void Main()
    {
        Host.Reset(); Host.echo = Environment.GetEnvironmentVariable("ECHO") != null;
        PlayerPrefs.SetString("gamePlayDefinition", "World1_level2"); // what the level select kept when it loaded the level
        LevelScene.Load();
        Host.Run(1.5f); // the proxies load the sky and the interface, the level starts, the shooter gets ready

        Console.WriteLine("level " + Application.loadedLevelName + ": click at the bomb block");
        LevelScene.Click(LevelScene.ScreenPoint(LevelScene.bomb.transform.position));
        GameObject ball = GameObject.Find("ball(Clone)");
        Console.WriteLine("ball fired: " + (ball != null));
        LevelScene.Collide(ball, LevelScene.bomb);
        foreach (GameObject monster in LevelScene.monsters)
        {
            if (!monster.rigidbody.IsSleeping()) LevelScene.Drop(monster); // the explosion threw it off
        }
        Host.Run(6f); // the blocks fall and settle, the game decides

        PeaShooter shooter = GameObject.Find("_LevelShooter").GetComponent<PeaShooter>();
        InGameBookController book = LevelScene.book;
        Console.WriteLine("shots: " + shooter.getTotalShots());
        Console.WriteLine("star text: " + LevelScene.blockManager.starText.text);
        Console.WriteLine("saved stars: " + PlayerPrefs.GetInt("World1_level2_stars") + ", best shots: " + PlayerPrefs.GetInt("World1_level2_shots"));
        Console.WriteLine("score book: " + book.titleDisplay.text + " | " + book.startDisplay.text + " | " + book.smallText1.text + " | " + book.smallText2.text + " | " + book.totalStarsDisplay.text);
        Console.WriteLine("next button shown: " + book.nextButton.renderer.enabled + ", try again shown: " + book.tryAgainButton.renderer.enabled);
        foreach (GCACHIEVEMENTS achievement in Enum.GetValues(typeof(GCACHIEVEMENTS)))
        {
            string name = LevelScene.achievements.GetAchievementName(achievement);
            float progress = PlayerPrefs.GetFloat("local_" + name, 0);
            if (progress > 0) Console.WriteLine("achievement " + name + ": " + progress + "%");
        }
        Console.WriteLine("achievement shown: " + LevelScene.achievements.textName.text);
        foreach (string line in Host.log)
        {
            if (line.StartsWith("ERROR")) Console.WriteLine(line);
        }
    }
}
