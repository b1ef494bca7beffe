using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene, one clock and one PlayerPrefs: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class TestSetup
{
    // A clean run: no script threw and no message went unheard.
    public static void NoErrors() { Assert.DoesNotContain(Host.log, line => line.StartsWith("ERROR:")); }
}

// Stands in for the scene's "SceneHopper" and for a trigger that hears the ball.
public class SceneHopperProbe : MonoBehaviour
{
    /// <summary>
    /// Both hooks append to one list in call order, so a test can check scene names and balls
    /// together and in sequence.
    /// </summary>
    public List<object> got = new List<object>();
    public void QueueNextScene(string scene) { got.Add(scene); }
    public void onTriggerBall(Projectile ball) { got.Add(ball); }
}
