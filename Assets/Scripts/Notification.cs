using UnityEngine;

//What the notification center hands each observer: who posted it, its name and its data.
[System.Serializable]
public class Notification
{
    public Object sender;
    public string name;
    /// <summary>
    /// data is null when the two-argument PostNotification is used.
    /// </summary>
    public string data;

    public Notification(Object aSender, string aName, string aData)
    {
        sender = aSender;
        name = aName;
        data = aData;
    }
}
