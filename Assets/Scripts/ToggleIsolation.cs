/*
 * startSequence finds the shooter and block manager, sets up every TweenController child as an
 * ordered message list and disables the shooter; Invoke then chains the steps stepTime apart. With
 * stepTime 3, the first message shows at 0 s, monsters are isolated at 3 s and homework at 6 s,
 * and at 9 s isolation resets and the shooter comes back.
 */
using UnityEngine;

//The help sequence: shows the monsters alone, then the homework, with a message for each step,
//and keeps the shooter off meanwhile.
[System.Serializable]
public class ToggleIsolation : MonoBehaviour
{
    public float stepTime = 3f;
    private PeaShooter peaShooter;
    private BlockManager blockManager;
    private Component[] messages;
    private int messageIndex;

    public virtual void startSequence()
    {
        peaShooter = GameObject.Find("_LevelShooter").GetComponent(typeof(PeaShooter)) as PeaShooter;
        blockManager = GameObject.Find("_GameEngine").GetComponent(typeof(BlockManager)) as BlockManager;
        messages = GetComponentsInChildren(typeof(TweenController), true);
        foreach (TweenController message in messages)
        {
            message.setup();
        }
        messageIndex = 0;
        peaShooter.disableShooter();
        showNextMessage();
        Invoke("showMonsters", stepTime);
    }

    public virtual void showMonsters()
    {
        blockManager.isolateMonsters();
        showNextMessage();
        Invoke("showHomeWork", stepTime);
    }

    public virtual void showHomeWork()
    {
        // Isolation is reset before the next one is applied.
        IsolationCamera.ResetIsolation();
        blockManager.isolateHomeWork();
        showNextMessage();
        Invoke("endSequence", stepTime);
    }

    public virtual void endSequence()
    {
        IsolationCamera.ResetIsolation();
        showNextMessage();
        peaShooter.enableShooter();
    }

    //removes the message on show and brings in the next one
    public virtual void showNextMessage()
    {
        // Each step removes the previous message; once the index passes the list, steps only
        // remove the last one or do nothing.
        if (messageIndex > 0 && messageIndex <= messages.Length)
        {
            (messages[messageIndex - 1] as TweenController).remove();
        }
        if (messageIndex < messages.Length)
        {
            (messages[messageIndex] as TweenController).TweenInOut();
        }
        messageIndex++;
    }
}
