// Stand-in for the Game Center plug-in's binding (Plugins/GameCenter/GameCenterBinding.cs).
// Game Center is a sign-in service and is not rebuilt: the player is never signed in.
// Not the plug-in's code; written from the game's callers.
public static class GameCenterBinding
{
    public static bool isPlayerAuthenticated()
    {
        return false;
    }
}
