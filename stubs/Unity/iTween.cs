// Stand-in for iTween (the tweening library); not the real iTween: a small linear tween written from its callers in src/.
using System;
using System.Collections;
using UnityEngine;

// Each tween is an iTween component on its target; it advances in Update with Time.deltaTime, then removes itself.
public class iTween : MonoBehaviour
{
    // Every ease runs linearly.
    public enum EaseType
    {
        linear,
        spring,
        easeOutBounce,
        easeOutElastic,
        easeInOutSine,
        easeOutBack
    }

    enum Kind
    {
        Move,
        Scale,
        Value,
        Punch
    }

    Kind kind;
    Hashtable args;
    float time;
    float delay;
    float elapsed;
    bool running;
    bool finished;
    Vector3 from;
    Vector3 to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    // "position" or "x"/"y"/"z"; "islocal" moves the local position.
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, Kind.Move, args);

    // "scale" (or "x"/"y"/"z") for localScale.
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, Kind.Scale, args);

    // Calls "onupdate" on "onupdatetarget" (default: the target) with the float going from "from" to "to".
    public static void ValueTo(GameObject target, Hashtable args) => Launch(target, Kind.Value, args);

    // Scales by "amount" and back to the original over the time.
    public static void PunchScale(GameObject target, Hashtable args) => Launch(target, Kind.Punch, args);

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = tween.Number("time", 1f);
        tween.delay = tween.Number("delay", 0f);
    }

    float Number(string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

    bool IsLocal => args["islocal"] is bool local && local;

    GameObject Target(string key) => args[key] as GameObject ?? gameObject;

    Vector3 Pick(Vector3 start, string key)
    {
        Vector3 end = args[key] is Vector3 v ? v : start;
        end.x = Number("x", end.x);
        end.y = Number("y", end.y);
        end.z = Number("z", end.z);
        return end;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (finished || elapsed < delay)
            return;
        if (!running)
        {
            running = true;
            Begin();
        }
        float t = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
        Apply(t);
        if (t < 1f)
            return;
        finished = true;
        if (args["oncomplete"] is string method)
            Engine.Send(Target("oncompletetarget"), method, args["oncompleteparams"], args.ContainsKey("oncompleteparams"), false);
        Destroy(this);
    }

    // The start values are taken when the tween starts, after its delay.
    void Begin()
    {
        switch (kind)
        {
            case Kind.Move:
                from = IsLocal ? transform.localPosition : transform.position;
                to = Pick(from, "position");
                break;
            case Kind.Scale:
                from = transform.localScale;
                to = Pick(from, "scale");
                break;
            case Kind.Punch:
                from = transform.localScale;
                to = args["amount"] is Vector3 amount ? amount : Vector3.zero;
                break;
            case Kind.Value:
                from = new Vector3(Number("from", 0f), 0f, 0f);
                to = new Vector3(Number("to", 0f), 0f, 0f);
                break;
        }
    }

    void Apply(float t)
    {
        switch (kind)
        {
            case Kind.Move:
                if (IsLocal)
                    transform.localPosition = Vector3.Lerp(from, to, t);
                else
                    transform.position = Vector3.Lerp(from, to, t);
                break;
            case Kind.Scale:
                transform.localScale = Vector3.Lerp(from, to, t);
                break;
            case Kind.Punch:
                transform.localScale = from + to * (t < 0.5f ? t * 2f : (1f - t) * 2f);
                break;
            case Kind.Value:
                if (args["onupdate"] is string method)
                    Engine.Send(Target("onupdatetarget"), method, Mathf.Lerp(from.x, to.x, t), true, false);
                break;
        }
    }
}
