// Stand-in for the iTween animation asset: ScaleTo, MoveTo ("y") and PunchPosition ("y") tween their
// object over "time" seconds in the frame loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutSine,
        spring
    }

    private string _kind;
    private Vector3 _from;
    private Vector3 _to;
    private float _time;
    private float _elapsed;
    private EaseType _easeType;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "scale", target.transform.localScale, (Vector3)args["scale"]);
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var from = target.transform.position;
        // Only "y" is read, while iTween's MoveTo also accepts x, z or a whole position.
        Launch(target, args, "move", from, new Vector3(from.x, Convert.ToSingle(args["y"]), from.z));
    }

    /// <summary>
    /// Shakes the object by "y" and brings it back to where it started.
    /// </summary>
    public static void PunchPosition(GameObject target, Hashtable args)
    {
        Launch(target, args, "punch", target.transform.localPosition, new Vector3(0, Convert.ToSingle(args["y"]), 0));
    }

    private static void Launch(GameObject target, Hashtable args, string kind, Vector3 from, Vector3 to)
    {
        var tween = target.AddComponent<iTween>();
        tween._kind = kind;
        tween._from = from;
        tween._to = to;
        tween._time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        // Without an easeType this stub eases out along a sine, while iTween defaults to
        // easeOutExpo; keys such as delay or oncomplete are ignored here.
        tween._easeType = args.ContainsKey("easeType") ? (EaseType)args["easeType"] : EaseType.easeOutSine;
    }

    private void Update()
    {
        _elapsed += Time.deltaTime;
        var t = Mathf.Clamp01(_elapsed / _time);
        if (_kind == "punch")
        {
            transform.localPosition = _from + _to * ((float)Math.Sin(t * Math.PI * 4) * (1 - t));
        }
        else
        {
            var value = _from + (_to - _from) * Ease(t);
            if (_kind == "scale")
            {
                transform.localScale = value;
            }
            else
            {
                transform.position = value;
            }
        }
        if (t >= 1)
        {
            Destroy(this);
        }
    }

    private float Ease(float t)
    {
        if (_easeType == EaseType.spring)
        {
            return (float)((Math.Sin(t * Math.PI * (0.2f + 2.5f * t * t * t)) * Math.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t)));
        }
        return (float)Math.Sin(t * Math.PI / 2);
    }
}
