// Stand-in for iTween (outside code): tweens of a GameObject's position or scale over frames.
// MoveTo/ScaleTo add an iTween component to the target; each frame it sets the value, and at
// the end it sets the exact target and destroys itself. Written from what this game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { Move, Scale }

    /// <summary>Tweens that have not finished or been stopped.</summary>
    static readonly List<iTween> live = new List<iTween>();

    GameObject target;
    Kind kind;
    bool isLocal;
    bool hasX, hasY, hasZ;
    Vector3 from, to;
    float time, elapsed;
    string easeType;

    /// <summary>A Hashtable from name, value pairs.</summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0) Debug.LogError("iTween.Hash: names and values must come in pairs");
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Moves transform.position (localPosition when "islocal" is true) to "x", "y", "z".</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Move);
    }

    /// <summary>Scales localScale to "x", "y", "z".</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Scale);
    }

    /// <summary>Number of tweens running on target.</summary>
    public static int Count(GameObject target)
    {
        live.RemoveAll(t => t == null);
        return live.FindAll(t => t.target == target).Count;
    }

    /// <summary>Stops every tween, leaving the values where they are.</summary>
    public static void Stop()
    {
        foreach (iTween t in live.ToArray()) t.End();
    }

    /// <summary>Stops the tweens on target.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween t in live.ToArray())
        {
            if (t.target == target) t.End();
        }
    }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        if (target == null) return;
        // A new tween of the same kind takes over from the one already running on the target.
        foreach (iTween t in live.ToArray())
        {
            if (t.target == target && t.kind == kind) t.End();
        }
        iTween tween = target.AddComponent<iTween>();
        tween.target = target;
        tween.kind = kind;
        tween.isLocal = args.Contains("islocal") && Convert.ToBoolean(args["islocal"]);
        tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.easeType = args.Contains("easetype") ? (string)args["easetype"] : "easeOutExpo";
        tween.from = tween.Value;
        tween.hasX = args.Contains("x");
        tween.hasY = args.Contains("y");
        tween.hasZ = args.Contains("z");
        tween.to = new Vector3(
            tween.hasX ? Convert.ToSingle(args["x"]) : tween.from.x,
            tween.hasY ? Convert.ToSingle(args["y"]) : tween.from.y,
            tween.hasZ ? Convert.ToSingle(args["z"]) : tween.from.z);
        live.Add(tween);
    }

    Vector3 Value
    {
        get
        {
            if (kind == Kind.Scale) return transform.localScale;
            return isLocal ? transform.localPosition : transform.position;
        }
        set
        {
            if (kind == Kind.Scale) transform.localScale = value;
            else if (isLocal) transform.localPosition = value;
            else transform.position = value;
        }
    }

    void Update()
    {
        if (!live.Contains(this)) return;
        elapsed += Time.deltaTime;
        float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
        float k = Ease(t);
        // Axes the caller did not name keep whatever value they have now.
        Vector3 now = t >= 1 ? to : new Vector3(Mathf.Lerp(from.x, to.x, k), Mathf.Lerp(from.y, to.y, k), Mathf.Lerp(from.z, to.z, k));
        Vector3 v = Value;
        if (hasX) v.x = now.x;
        if (hasY) v.y = now.y;
        if (hasZ) v.z = now.z;
        Value = v;
        if (t >= 1) End();
    }

    float Ease(float t)
    {
        switch (easeType)
        {
            case "linear": return t;
            case "easeOutExpo": return 1f - Mathf.Pow(2f, -10f * t);
            default:
                Debug.LogError("iTween: unknown easetype " + easeType);
                easeType = "easeOutExpo";
                return Ease(t);
        }
    }

    /// <summary>Leaves the list at once (so Count no longer sees it) and destroys the component.</summary>
    void End()
    {
        live.Remove(this);
        Destroy(this);
    }

    void OnDestroy()
    {
        live.Remove(this);
    }
}
