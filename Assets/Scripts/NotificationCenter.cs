/*
 * A lazily made singleton keeps, per notification name, a list of observer game objects. Posting
 * builds one Notification and sends it by SendMessage to the method of that name on each observer.
 */
using System.Collections;
using UnityEngine;

//Sends a named message, with a Notification, to every game object that asked for that name.
[System.Serializable]
public class NotificationCenter
{
    private static NotificationCenter defaultCenter;
    private Hashtable notifications = new Hashtable();

    public static NotificationCenter DefaultCenter()
    {
        if (defaultCenter == null)
        {
            defaultCenter = new NotificationCenter();
        }
        return defaultCenter;
    }

    public virtual void AddObserver(GameObject observer, string name)
    {
        HashArray observers = notifications[name] as HashArray;
        if (observers == null)
        {
            observers = new HashArray();
            notifications[name] = observers;
        }
        // Registering twice for one name keeps a single entry.
        if (!observers.Contains(observer))
        {
            observers.Add(observer);
        }
    }

    public virtual void PostNotification(Object sender, string name)
    {
        PostNotification(sender, name, null);
    }

    public virtual void PostNotification(Object sender, string name, string data)
    {
        HashArray observers = notifications[name] as HashArray;
        if (observers == null)
        {
            // A name nobody registered for is dropped.
            return;
        }
        Notification notification = new Notification(sender, name, data);
        int i = 0;
        while (i < observers.length)
        {
            GameObject observer = observers.Get(i) as GameObject;
            // Destroyed observers compare equal to null and are pruned here; i advances only past
            // live ones.
            if (observer == null)
            {
                observers.RemoveAt(i);
            }
            else
            {
                // Observers without a method of that name are skipped silently.
                observer.SendMessage(name, notification, SendMessageOptions.DontRequireReceiver);
                i++;
            }
        }
    }
}
