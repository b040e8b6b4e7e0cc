// Small working replacement of iTween (tweening library), written from its callers: animates position, rotation and scale over simulated time.
using System;
using System.Collections;
using UnityEngine;

/// <summary>Each call adds one tween to the target; several may run on one object.</summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInOutExpo,
        easeOutExpo,
        easeInCirc
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    enum Kind
    {
        MoveTo,
        MoveBy,
        RotateTo,
        RotateBy,
        ScaleTo,
        ScaleBy
    }

    Kind kind;
    Hashtable args;
    bool local;
    float time;
    float delay;
    float elapsed;
    EaseType ease;
    LoopType loop;
    string oncomplete;
    bool begun;
    Vector3 from;
    Vector3 to;

    /// <summary>Pairs of key and value; keys are case-insensitive.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.MoveTo, args);
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, Kind.MoveBy, args);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.RotateTo, args);
    }

    /// <summary>In degrees.</summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Launch(target, Kind.RotateBy, args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.ScaleTo, args);
    }

    /// <summary>Multiplies the scale.</summary>
    public static void ScaleBy(GameObject target, Hashtable args)
    {
        Launch(target, Kind.ScaleBy, args);
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.local = args["islocal"] is bool local && local;
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
        tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0;
        tween.ease = Parse(args["easetype"], EaseType.linear);
        tween.loop = Parse(args["looptype"], LoopType.none);
        tween.oncomplete = args["oncomplete"] as string;
    }

    static T Parse<T>(object value, T fallback) where T : struct
    {
        return value is T known ? known : value is string name ? (T)Enum.Parse(typeof(T), name, true) : fallback;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        if (!begun)
        {
            begun = true;
            from = Current;
            to = Target();
        }
        float t = time > 0 ? (elapsed - delay) / time : 1;
        bool finished = loop == LoopType.none && t >= 1;
        if (loop == LoopType.loop)
        {
            t -= (float)Math.Floor(t);
        }
        else if (loop == LoopType.pingPong)
        {
            t %= 2;
            t = t <= 1 ? t : 2 - t;
        }
        Current = from + (to - from) * Ease(Math.Min(t, 1));
        if (finished)
        {
            Destroy(this);
            if (oncomplete != null)
            {
                gameObject.SendMessage(oncomplete);
            }
        }
    }

    Vector3 Current
    {
        get
        {
            switch (kind)
            {
                case Kind.MoveTo:
                case Kind.MoveBy:
                    return local ? transform.localPosition : transform.position;
                case Kind.RotateTo:
                case Kind.RotateBy:
                    return local ? transform.localEulerAngles : transform.eulerAngles;
                default:
                    return transform.localScale;
            }
        }
        set
        {
            switch (kind)
            {
                case Kind.MoveTo:
                case Kind.MoveBy:
                    if (local)
                    {
                        transform.localPosition = value;
                    }
                    else
                    {
                        transform.position = value;
                    }
                    break;
                case Kind.RotateTo:
                case Kind.RotateBy:
                    if (local)
                    {
                        transform.localEulerAngles = value;
                    }
                    else
                    {
                        transform.eulerAngles = value;
                    }
                    break;
                default:
                    transform.localScale = value;
                    break;
            }
        }
    }

    /// <summary>The vector argument, or x/y/z; To keeps the values not given, By offsets (ScaleBy multiplies) from the start.</summary>
    Vector3 Target()
    {
        string key = kind <= Kind.MoveBy ? "position" : kind <= Kind.RotateBy ? "rotation" : "scale";
        bool by = kind == Kind.MoveBy || kind == Kind.RotateBy || kind == Kind.ScaleBy;
        Vector3 amount = by ? (kind == Kind.ScaleBy ? Vector3.one : Vector3.zero) : from;
        if (args[key] is Vector3 vector)
        {
            amount = vector;
        }
        string[] axes = { "x", "y", "z" };
        for (int i = 0; i < 3; i++)
        {
            if (args.ContainsKey(axes[i]))
            {
                amount[i] = Convert.ToSingle(args[axes[i]]);
            }
        }
        return !by ? amount : kind == Kind.ScaleBy ? Vector3.Scale(from, amount) : from + amount;
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.easeInOutExpo:
                return t <= 0 ? 0 : t >= 1 ? 1 : t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : 1 - (float)Math.Pow(2, 10 - 20 * t) / 2;
            case EaseType.easeOutExpo:
                return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
            case EaseType.easeInCirc:
                return 1 - (float)Math.Sqrt(1 - t * t);
            default:
                return t;
        }
    }
}
