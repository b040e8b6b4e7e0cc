// Small working replacement of iTween (tweening library), written from its callers: animates position, rotation and scale over simulated time.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each call adds one tween to the target; several may run on one object. A tween of the same type and
/// method as a running one replaces it, or is dropped when all its arguments are the same.
/// </summary>
public class iTween : MonoBehaviour
{
    /// <summary>
    /// Launch adds one iTween component per call; its Update counts Time.deltaTime, waits out the
    /// delay, takes start and goal on the first active frame, then eases between them, setting To
    /// and ScaleBy values outright and adding only each frame's change for MoveBy and RotateBy.
    /// </summary>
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
    bool ended;
    Vector3 from;
    Vector3 to;
    Vector3 applied;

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

    /// <summary>Along the object's own axes, step by step.</summary>
    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, Kind.MoveBy, args);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.RotateTo, args);
    }

    /// <summary>In whole turns (x 360 degrees), about the object's own axes, step by step.</summary>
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
        foreach (iTween running in target.GetComponents<iTween>())
        {
            if (running.kind == kind && !running.ended)
            {
                if (running.args.Count == args.Count && args.Keys.Cast<object>().All(key => Equals(args[key], running.args[key])))
                {
                    return;
                }
                Destroy(running);
                running.ended = true;
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.local = args["islocal"] is bool local && local;
        // speed is not read, so the duration comes only from time, unlike iTween, which uses speed
        // when it is given.
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
        tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0;
        tween.ease = Parse(args["easetype"], EaseType.easeOutExpo);
        tween.loop = Parse(args["looptype"], LoopType.none);
        // oncompletetarget and oncompleteparams are not read: the message goes to the tweened
        // object with no argument, unlike iTween, which honours both.
        tween.oncomplete = args["oncomplete"] as string;
    }

    static T Parse<T>(object value, T fallback) where T : struct
    {
        return value is T known ? known : value is string name ? (T)Enum.Parse(typeof(T), name, true) : fallback;
    }

    void Update()
    {
        if (ended)
        {
            return;
        }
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
        float eased = Ease(Math.Min(t, 1));
        if (kind == Kind.MoveBy || kind == Kind.RotateBy)
        {
            Vector3 step = to * eased - applied;
            applied += step;
            if (kind == Kind.MoveBy)
            {
                transform.position += transform.rotation * step;
            }
            else
            {
                transform.Rotate(step);
            }
        }
        else
        {
            Current = from + (to - from) * eased;
        }
        if (finished)
        {
            ended = true;
            Destroy(this);
            if (oncomplete != null)
            {
                gameObject.SendMessage(oncomplete);
            }
        }
    }

    /// <summary>The value that the To variants and ScaleBy set.</summary>
    Vector3 Current
    {
        get
        {
            switch (kind)
            {
                case Kind.MoveTo:
                    return local ? transform.localPosition : transform.position;
                case Kind.RotateTo:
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

    /// <summary>The vector argument, or x/y/z; To keeps the values not given; ScaleBy multiplies the start; MoveBy and RotateBy give the whole step (RotateBy in turns).</summary>
    Vector3 Target()
    {
        // amount is never read, so By tweens take their vector from position, rotation, scale or
        // x/y/z, unlike iTween, whose By methods use amount.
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
        return kind == Kind.ScaleBy ? Vector3.Scale(from, amount) : kind == Kind.RotateBy ? amount * 360 : amount;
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
