// Stand-in for iTween: moves, scales and rotates a GameObject over game time, then sends oncomplete to oncompletetarget.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInCubic, easeOutExpo, easeInOutSine, easeInOutBack }

    enum Kind { Move, Scale, Rotate, Color }

    Kind kind;
    bool isLocal;
    Vector3 from, to;
    float duration, elapsed;
    EaseType ease = EaseType.easeOutExpo;
    string onComplete;
    GameObject onCompleteTarget;

    static Hashtable Lower(Hashtable args)
    {
        Hashtable r = new Hashtable();
        foreach (DictionaryEntry e in args) r[((string)e.Key).ToLowerInvariant()] = e.Value;
        return r;
    }

    static Vector3 Read(Transform t, Kind kind, bool local)
    {
        switch (kind)
        {
            case Kind.Move: return local ? t.localPosition : t.position;
            case Kind.Scale: return t.localScale;
            case Kind.Rotate: return local ? t.localEulerAngles : t.eulerAngles;
            default: return Vector3.zero;
        }
    }

    void Write(Vector3 v)
    {
        Transform t = transform;
        switch (kind)
        {
            case Kind.Move: if (isLocal) t.localPosition = v; else t.position = v; break;
            case Kind.Scale: t.localScale = v; break;
            case Kind.Rotate: if (isLocal) t.localEulerAngles = v; else t.eulerAngles = v; break;
        }
    }

    static void Launch(GameObject target, Kind kind, Hashtable raw, bool reverse)
    {
        Hashtable args = Lower(raw);
        bool local = args.ContainsKey("islocal") ? (bool)args["islocal"] : kind == Kind.Scale;
        Vector3 current = Read(target.transform, kind, local);
        Vector3 goal = current;
        string key = kind == Kind.Move ? "position" : kind == Kind.Scale ? "scale" : kind == Kind.Rotate ? "rotation" : "";
        if (args.ContainsKey(key)) goal = (Vector3)args[key];
        if (args.ContainsKey("x")) goal.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) goal.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) goal.z = Convert.ToSingle(args["z"]);
        if (kind == Kind.Rotate)
            for (int i = 0; i < 3; i++)
            {
                float c = i == 0 ? current.x : i == 1 ? current.y : current.z;
                float g = i == 0 ? goal.x : i == 1 ? goal.y : goal.z;
                g = c + Mathf.DeltaAngle(c, g);
                if (i == 0) goal.x = g; else if (i == 1) goal.y = g; else goal.z = g;
            }

        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.isLocal = local;
        tween.from = reverse ? goal : current;
        tween.to = reverse ? current : goal;
        float distance = (tween.to - tween.from).magnitude;
        tween.duration = args.ContainsKey("speed") ? distance / Math.Max(1e-6f, Convert.ToSingle(args["speed"]))
            : args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        if (args.ContainsKey("easetype"))
            tween.ease = args["easetype"] is EaseType ? (EaseType)args["easetype"] : (EaseType)Enum.Parse(typeof(EaseType), (string)args["easetype"], true);
        // Keys such as delay, looptype and oncompleteparams are ignored, unlike in iTween. The
        // tween starts at once and runs once, and oncomplete is sent with no argument.
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
        if (kind != Kind.Color) tween.Write(tween.from);
    }

    static Hashtable Args(string key, Vector3 v, float time)
    {
        Hashtable h = new Hashtable();
        h[key] = v;
        h["time"] = time;
        return h;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { Launch(target, Kind.Move, Args("position", position, time), false); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, false); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, true); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Kind.Scale, Args("scale", scale, time), false); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args, false); }
    public static void ScaleFrom(GameObject target, Vector3 scale, float time) { Launch(target, Kind.Scale, Args("scale", scale, time), true); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, Kind.Rotate, Args("rotation", rotation, time), false); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args, false); }
    /// <summary>
    /// This only waits out the time and then sends oncomplete; no colour is ever changed. iTween's
    /// ColorFrom fades the object's colour from the given one.
    /// </summary>
    public static void ColorFrom(GameObject target, Hashtable args) { Launch(target, Kind.Color, args, true); }

    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>()) Destroy(t);
    }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.linear: return t;
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
            default:
                const float s = 1.70158f * 1.525f;
                float x = t * 2f;
                if (x < 1f) return 0.5f * (x * x * ((s + 1f) * x - s));
                x -= 2f;
                return 0.5f * (x * x * ((s + 1f) * x + s) + 2f);
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
        if (kind != Kind.Color)
        {
            float e = Ease(ease, t);
            Write(from + (to - from) * e);
        }
        if (t < 1f) return;
        Destroy(this);
        if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget) onCompleteTarget.SendMessage(onComplete);
    }
}
