/// <summary>
/// Four block kinds; Serializable lets Unity store the value in fields.
/// </summary>
[System.Serializable]
public enum BLOCK
{
    BLOCK,
    MONSTER,
    HOMEWORK,
    LEVELSELECT
}
