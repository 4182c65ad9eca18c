// Stand-in for the iTween tween library and its iTweenPath component: a small working replacement.
// A tween is a component on the moved object; it advances every frame from its start value, ends exactly on its
// target, repeats when looped, and ends with Stop or with its object. A new tween of a kind replaces the old one.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInOutQuad,
        easeOutBack,
        easeOutExpo,
        spring
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    enum Kind
    {
        Move,
        Scale,
        Rotate
    }

    Kind kind;
    Vector3[] points;
    float time;
    float elapsed;
    EaseType easeType = EaseType.easeOutExpo;
    LoopType loopType;
    bool backwards;
    bool stopped;
    string oncomplete;
    GameObject oncompletetarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // Pairs are read two at a time and an odd trailing argument is dropped in this stub;
        // iTween's own Hash logs an error and returns null for an odd count.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    // Keys: path (through the points in order) or position, x, y, z; time, easeType, loopType, oncomplete, oncompletetarget.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        // Only the keys listed above are read; others such as delay or speed, which iTween's
        // MoveTo honours, are ignored in this stub.
        Dictionary<string, object> a = Read(args);
        Vector3 from = target.transform.position;
        List<Vector3> points = new List<Vector3> { from };
        if (a.ContainsKey("path"))
        {
            points.AddRange((Vector3[])a["path"]);
        }
        else
        {
            Vector3 to = a.ContainsKey("position") ? (Vector3)a["position"] : from;
            points.Add(new Vector3(Number(a, "x", to.x), Number(a, "y", to.y), Number(a, "z", to.z)));
        }
        Launch(target, Kind.Move, points.ToArray(), a);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, Kind.Scale, new[] { target.transform.localScale, scale }, Read(Hash("time", time)));
    }

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        Launch(target, Kind.Rotate, new[] { target.transform.eulerAngles, rotation }, Read(Hash("time", time)));
    }

    // Amounts in whole turns.
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Dictionary<string, object> a = Read(args);
        Vector3 from = target.transform.eulerAngles;
        Vector3 turns = new Vector3(Number(a, "x", 0), Number(a, "y", 0), Number(a, "z", 0));
        Launch(target, Kind.Rotate, new[] { from, from + turns * 360 }, a);
    }

    public static void Stop(GameObject target)
    {
        foreach (Component c in target.components.ToArray())
        {
            iTween tween = c as iTween;
            if (tween != null)
            {
                tween.End();
            }
        }
    }

    static Dictionary<string, object> Read(Hashtable args)
    {
        Dictionary<string, object> a = new Dictionary<string, object>();
        foreach (DictionaryEntry entry in args)
        {
            a[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
        }
        return a;
    }

    static float Number(Dictionary<string, object> a, string key, float otherwise)
    {
        return a.ContainsKey(key) ? Convert.ToSingle(a[key]) : otherwise;
    }

    static void Launch(GameObject target, Kind kind, Vector3[] points, Dictionary<string, object> a)
    {
        foreach (Component c in target.components.ToArray())
        {
            iTween old = c as iTween;
            if (old != null && old.kind == kind)
            {
                old.End();
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.points = points;
        tween.time = Number(a, "time", 1);
        if (a.ContainsKey("easetype"))
        {
            tween.easeType = a["easetype"] is EaseType ? (EaseType)a["easetype"] : (EaseType)Enum.Parse(typeof(EaseType), a["easetype"].ToString());
        }
        if (a.ContainsKey("looptype"))
        {
            tween.loopType = a["looptype"] is LoopType ? (LoopType)a["looptype"] : (LoopType)Enum.Parse(typeof(LoopType), a["looptype"].ToString());
        }
        tween.oncomplete = a.ContainsKey("oncomplete") ? (string)a["oncomplete"] : null;
        tween.oncompletetarget = a.ContainsKey("oncompletetarget") ? (GameObject)a["oncompletetarget"] : target;
    }

    void End()
    {
        stopped = true;
        Destroy(this);
    }

    void Update()
    {
        if (stopped)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float t = time <= 0 ? 1 : Math.Min(1, elapsed / time);
        Apply(Ease(backwards ? 1 - t : t));
        if (t < 1)
        {
            return;
        }
        if (loopType == LoopType.none)
        {
            Apply(1);
            End();
            if (oncomplete != null)
            {
                oncompletetarget.SendMessage(oncomplete);
            }
            return;
        }
        elapsed -= time;
        backwards = loopType == LoopType.pingPong && !backwards;
    }

    float Ease(float t)
    {
        switch (easeType)
        {
            case EaseType.linear:
                return t;
            case EaseType.easeInOutQuad:
                return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
            case EaseType.easeOutBack:
                float s = 1.70158f;
                float u = t - 1;
                return u * u * ((s + 1) * u + s) + 1;
            case EaseType.spring:
                return 1 - (float)(Math.Cos(t * Math.PI * 2.5) * Math.Exp(-5 * t)) * (1 - t);
            default:
                return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
        }
    }

    void Apply(float p)
    {
        Vector3 value = At(p);
        if (kind == Kind.Move)
        {
            transform.position = value;
        }
        else if (kind == Kind.Scale)
        {
            transform.localScale = value;
        }
        else
        {
            transform.eulerAngles = value;
        }
    }

    // A point along the polyline by its length; eased values past the ends stay on the end segments.
    Vector3 At(float p)
    {
        if (points.Length == 2)
        {
            return Vector3.LerpUnclamped(points[0], points[1], p);
        }
        float total = 0;
        for (int i = 1; i < points.Length; i++)
        {
            total += Vector3.Distance(points[i - 1], points[i]);
        }
        float left = Math.Max(0, Math.Min(1, p)) * total;
        for (int i = 1; i < points.Length; i++)
        {
            float length = Vector3.Distance(points[i - 1], points[i]);
            if (left <= length && length > 0)
            {
                return Vector3.LerpUnclamped(points[i - 1], points[i], left / length);
            }
            left -= length;
        }
        return points[points.Length - 1];
    }
}

// The scene sets pathName and nodes; GetPath and GetPathReversed return a copy of the nodes.
public class iTweenPath : MonoBehaviour
{
    static readonly List<iTweenPath> paths = new List<iTweenPath>();

    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    void Awake()
    {
        paths.Add(this);
    }

    void OnDestroy()
    {
        paths.Remove(this);
    }

    public static Vector3[] GetPath(string requestedName)
    {
        foreach (iTweenPath path in paths)
        {
            if (path.pathName == requestedName)
            {
                return path.nodes.ToArray();
            }
        }
        Debug.Log("No path with that name (" + requestedName + ") exists!");
        return null;
    }

    public static Vector3[] GetPathReversed(string requestedName)
    {
        Vector3[] path = GetPath(requestedName);
        Array.Reverse(path);
        return path;
    }
}
