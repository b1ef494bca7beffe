/*
 * A touch that begins on the button scales it up by rollOverScale. Losing or cancelling the touch
 * restores the scale, and ending it while still rolled over restores it and runs doAction, which
 * plays any AudioSource and sends the action message to this object. Scene changes go through a
 * SceneHopper object when one exists and load directly otherwise.
 */
using UnityEngine;

//A button of the interface: a touch rolls it over, its release does its action.
[System.Serializable]
public class RollOverButton : MonoBehaviour
{
    public float rollOverScale = 1.2f;
    //the method the release calls besides the sound, such as GoScene or restartLevel
    public string action = string.Empty;
    private Vector3 startScale;
    private bool isRolledOver;

    public virtual void Start()
    {
        // Captured once, so scale changes made after Start are undone by rollBack.
        startScale = transform.localScale;
    }

    public virtual void Update()
    {
    }

    public virtual void onBeginTouch(InteractionObject io)
    {
        isRolledOver = true;
        // With rollOverScale 1.2, a scale of (1, 1, 1) becomes (1.2, 1.2, 1.2).
        transform.localScale = startScale * rollOverScale;
    }

    public virtual void onLostTouch(InteractionObject io)
    {
        rollBack();
    }

    public virtual void onCancelTouch(InteractionObject io)
    {
        rollBack();
    }

    public virtual void onEndTouch(InteractionObject io)
    {
        // Ends without a begin, or after a lost touch, do nothing.
        if (isRolledOver)
        {
            rollBack();
            doAction();
        }
    }

    public virtual void rollBack()
    {
        isRolledOver = false;
        transform.localScale = startScale;
    }

    public virtual void doAction()
    {
        AudioSource src = GetComponent(typeof(AudioSource)) as AudioSource;
        if (src != null)
        {
            src.Play();
        }
        if (action != string.Empty)
        {
            // SendMessage here requires a receiver on this object; otherwise Unity logs an error.
            SendMessage(action);
        }
    }

    public virtual void resetButton()
    {
        rollBack();
    }

    //the score book's next level, kept by the level select
    public virtual void GoScene()
    {
        loadScene(PlayerPrefs.GetString("nextLevel", "navigation_MAC"));
    }

    public virtual void restartLevel()
    {
        loadScene(Application.loadedLevelName);
    }

    public virtual void loadScene(string sceneName)
    {
        GameObject sceneHopper = GameObject.Find("SceneHopper");
        if (sceneHopper != null)
        {
            sceneHopper.SendMessage("QueueNextScene", sceneName);
        }
        else
        {
            Application.LoadLevel(sceneName);
        }
    }

    public virtual void hideButton()
    {
        showRenderersAndColliders(false);
    }

    public virtual void showButton()
    {
        showRenderersAndColliders(true);
    }

    public virtual void showRenderersAndColliders(bool show)
    {
        // Inactive children are included, and hidden buttons lose their colliders too, so rays
        // pass through them.
        foreach (Renderer r in GetComponentsInChildren(typeof(Renderer), true))
        {
            r.enabled = show;
        }
        foreach (Collider c in GetComponentsInChildren(typeof(Collider), true))
        {
            c.enabled = show;
        }
    }

    public virtual void Main()
    {
    }
}
