//A plain interface button; the ad button is one.
[System.Serializable]
public class StandardButton : RollOverButton
{
}
