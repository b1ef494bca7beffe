// Stand-in for the iTween plug-in (Plugins/iTween.cs): MoveTo, ScaleTo, RotateTo, PunchPosition,
// PunchRotation, Stop and Hash, as the game calls them. A tween is an iTween component on the target:
// each Update (Time.deltaTime) it waits "delay", then works over "time" (default 1 s) to the target
// value, sets exactly that value on its last frame, removes itself and sends "oncomplete" to the target.
// Keys are case-insensitive; every ease type shares one smooth curve. As in iTween, a tween that starts
// while another of the same kind runs on the target replaces it (or is dropped if it is identical).
// Not iTween's code; written from the game's callers.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { Move, Scale, Rotate, PunchPosition, PunchRotation }

    Kind kind;
    Hashtable args;
    float delay, time, waited, elapsed;
    bool running, disposed;
    Vector3 from, to, amount;                   // a punch keeps its origin in from/fromRotation
    Quaternion fromRotation, toRotation;        // and what it last set in to/toRotation

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
    public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, args, Kind.PunchPosition); }
    public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.PunchRotation); }

    // Removes the target's tweens without completing them.
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents(typeof(iTween)))
            tween.Dispose();
    }

    // A Hashtable from key, value, key, value ...
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0) throw new ArgumentException("iTween.Hash needs key/value pairs");
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            table.Add(args[i], args[i + 1]);
        return table;
    }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        iTween tween = (iTween)target.AddComponent(typeof(iTween));
        tween.kind = kind;
        tween.args = new Hashtable();
        foreach (DictionaryEntry entry in args)
            tween.args[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
        tween.time = tween.Number("time", 1f);
        tween.delay = tween.Number("delay", 0f);
    }

    void Update()
    {
        if (disposed) return;
        if (!running)
        {
            if (waited < delay - 0.0001f)
            {
                waited += Time.deltaTime;
                return;
            }
            Begin();
            return;
        }
        elapsed += Time.deltaTime;
        if (elapsed < time - 0.0001f)
        {
            Apply(elapsed / time);
            return;
        }
        Apply(1f);
        Dispose();
        string method = args["oncomplete"] as string;
        if (method != null)
            gameObject.SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
    }

    // Takes the start and target values when the delay is over, as iTween does.
    void Begin()
    {
        foreach (iTween other in GetComponents(typeof(iTween)))
        {
            if (ReferenceEquals(other, this) || !other.running || other.disposed || other.kind != kind) continue;
            if (SameArgs(other.args, args))
            {
                Dispose();
                return;
            }
            other.Dispose();
        }
        running = true;
        Transform t = transform;
        switch (kind)
        {
            case Kind.Move:
                from = t.position;
                object position = args["position"];
                to = position is Transform ? ((Transform)position).position : position is Vector3 ? (Vector3)position : Axes(from);
                break;
            case Kind.Scale:
                from = t.localScale;
                to = args["scale"] is Vector3 ? (Vector3)args["scale"] : Axes(from);
                break;
            case Kind.Rotate:
                fromRotation = t.rotation;
                toRotation = ((Transform)args["rotation"]).rotation;
                break;
            case Kind.PunchPosition:
                amount = Axes(Vector3.zero);
                from = to = t.localPosition;
                break;
            case Kind.PunchRotation:
                amount = Axes(Vector3.zero);
                fromRotation = toRotation = t.localRotation;
                break;
        }
    }

    void Apply(float p)
    {
        Transform t = transform;
        float e = p * p * (3f - 2f * p);
        switch (kind)
        {
            case Kind.Move:
                t.position = p >= 1f ? to : from + (to - from) * e;
                break;
            case Kind.Scale:
                t.localScale = p >= 1f ? to : from + (to - from) * e;
                break;
            case Kind.Rotate:
                t.rotation = p >= 1f ? toRotation : Quaternion.Slerp(fromRotation, toRotation, e);
                break;
            // Punches shake along / about the target's own axes (units / degrees) and end at their origin;
            // a value that another script sets meanwhile becomes the origin.
            case Kind.PunchPosition:
                if (t.localPosition != to) from = t.localPosition;
                to = from + t.localRotation * (amount * Punch(p));
                t.localPosition = to;
                break;
            case Kind.PunchRotation:
                if (t.localRotation != toRotation) fromRotation = t.localRotation;
                toRotation = fromRotation * Quaternion.Euler(amount * Punch(p));
                t.localRotation = toRotation;
                break;
        }
    }

    // iTween's punch curve: a shake that dies away and is back at 0 at the end.
    static float Punch(float p)
    {
        if (p <= 0f || p >= 1f) return 0f;
        return (float)(Math.Pow(2, -10 * p) * Math.Sin(p * 2 * Math.PI / 0.3));
    }

    Vector3 Axes(Vector3 v)
    {
        return new Vector3(Number("x", v.x), Number("y", v.y), Number("z", v.z));
    }

    float Number(string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    static bool SameArgs(Hashtable a, Hashtable b)
    {
        if (a.Count != b.Count) return false;
        foreach (DictionaryEntry entry in a)
        {
            if (!b.ContainsKey(entry.Key) || !Equals(entry.Value, b[entry.Key])) return false;
        }
        return true;
    }

    void Dispose()
    {
        disposed = true;
        Destroy(this);
    }
}
