/*
 * Lazily made singleton reading Unity's quality settings; DisplayQuality names its two tiers.
 */
using UnityEngine;

public enum DisplayQuality
{
    LOW,
    HIGH
}

//Tells the resource proxies which version of their prefabs suits the quality settings.
[System.Serializable]
public class QualityController
{
    private static QualityController defaultController;

    public static QualityController DefaultController()
    {
        if (defaultController == null)
        {
            defaultController = new QualityController();
        }
        return defaultController;
    }

    public virtual DisplayQuality getQuality()
    {
        // Fastest and Fast give LOW; Simple and every higher level give HIGH.
        return QualitySettings.currentLevel <= QualityLevel.Fast ? DisplayQuality.LOW : DisplayQuality.HIGH;
    }

    public virtual int getAntialiasing()
    {
        // The antialiasing sample count from the settings, such as 0, 2, 4 or 8.
        return QualitySettings.antiAliasing;
    }
}
