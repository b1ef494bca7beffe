/*
 * When the scene posts OnStartGameReady, reads the player's total stars from ScoreData on
 * _GameEngine and locks or unlocks every NavigationBlock child, active or not, against the lock
 * limit of its target, showing or hiding its padlock to match. It then turns the saved world name
 * into a number and moves the thumb slider and the allowed block there. setCurrentView needs
 * navigationBlocks, so it works only after that handler has run.
 */
using UnityEngine;

//Unlocks the worlds whose star limit is met and lets only the world in view be hit.
[System.Serializable]
public class NavigationController : MonoBehaviour
{
    private Component[] navigationBlocks;

    public virtual void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(gameObject, "OnStartGameReady");
    }

    //unlocks when the scene is ready, then returns to the world that was last chosen
    public virtual void OnStartGameReady()
    {
        ThumbSlider thumbSlider = null;
        GameObject sliderObject = GameObject.Find("ThumbSliderObject");
        if (sliderObject != null)
        {
            thumbSlider = sliderObject.GetComponent(typeof(ThumbSlider)) as ThumbSlider;
            thumbSlider.setNavigationControl(gameObject);
        }
        ScoreData scoreData = GameObject.Find("_GameEngine").GetComponent(typeof(ScoreData)) as ScoreData;
        int totalStars = scoreData.getTotalStars();
        navigationBlocks = GetComponentsInChildren(typeof(NavigationBlock), true);
        foreach (NavigationBlock block in navigationBlocks)
        {
            PadLockController padLock = block.GetComponentInChildren(typeof(PadLockController)) as PadLockController;
            // A world opens once stars reach its limit: with a limit of 10, 9 stars keep it
            // locked.
            if (totalStars >= scoreData.getLockLimit(block.targetDestination))
            {
                block.unLockNav();
                if (padLock != null) padLock.hideMe();
            }
            else
            {
                block.lockNav();
                if (padLock != null) padLock.showMe();
            }
        }
        string world = PlayerPrefs.GetString("currentGameWorld", "World1_level");
        // Takes the digits between World and _level: World1_level gives 1, and World12_level gives
        // 12.
        int view = int.Parse(world.Substring(5, world.Length - 11));
        if (thumbSlider != null) thumbSlider.forceSlideX(view);
        setCurrentView(view);
    }

    public virtual void setCurrentView(int view)
    {
        foreach (NavigationBlock block in navigationBlocks)
        {
            if (block.targetDestination == view)
            {
                block.allow();
            }
            else
            {
                block.disAllow();
            }
        }
    }
}
