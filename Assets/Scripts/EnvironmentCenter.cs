using UnityEngine;

//The device side of the game: screen orientation and Game Center access.
[System.Serializable]
public class EnvironmentCenter
{
    private static EnvironmentCenter defaultCenter;

    /// <summary>
    /// Created on the first call and shared after that.
    /// </summary>
    public static EnvironmentCenter DefaultCenter()
    {
        if (defaultCenter == null)
        {
            defaultCenter = new EnvironmentCenter();
        }
        return defaultCenter;
    }

    public virtual void setUpEnvironment()
    {
        // LandscapeLeft is set first, so face-up, face-down or portrait readings still leave the
        // screen in landscape.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        orientateDevice();
    }

    public virtual bool hasGCAccess()
    {
        // Reports the Game Center binding's authentication state.
        return GameCenterBinding.isPlayerAuthenticated();
    }

    //keeps the screen in the landscape orientation the device is held in
    public virtual void orientateDevice()
    {
        DeviceOrientation orientation = Input.deviceOrientation;
        if (orientation == DeviceOrientation.LandscapeLeft)
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
        else if (orientation == DeviceOrientation.LandscapeRight)
        {
            Screen.orientation = ScreenOrientation.LandscapeRight;
        }
    }
}
