// Stands in for the iTween tweening add-on: MoveTo and ScaleTo, eased over scaled time by the player loop.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutSine, easeOutQuad, easeOutQuart }
    public enum LoopType { none, pingPong }

    bool scale;
    Vector3 from, to;
    float time, elapsed;
    EaseType ease;
    LoopType loop;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, false);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, true);

    // A new tween of the same kind replaces the one running on the object.
    static void Launch(GameObject target, Hashtable args, bool scale)
    {
        var t = target.GetComponents<iTween>().FirstOrDefault(c => c.scale == scale) ?? target.AddComponent<iTween>();
        t.scale = scale;
        t.from = scale ? target.transform.localScale : target.transform.position;
        // Only x, y, z, time, easetype and looptype are read here. iTween itself also honours keys
        // such as delay and oncomplete, which this stub ignores.
        t.to = new Vector3(Axis(args, "x", t.from.x), Axis(args, "y", t.from.y), Axis(args, "z", t.from.z));
        t.time = (float)args["time"];
        t.ease = (EaseType)args["easetype"];
        t.loop = args["looptype"] as LoopType? ?? LoopType.none;
        t.elapsed = 0;
        t.enabled = true;
    }

    static float Axis(Hashtable args, string key, float current) => args[key] as float? ?? current;

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = elapsed / time;
        if (loop == LoopType.pingPong)
        {
            p %= 2;
            if (p > 1) p = 2 - p;
        }
        else if (p >= 1)
        {
            p = 1;
            enabled = false;
        }
        float e = ease == EaseType.easeOutSine ? MathF.Sin(p * MathF.PI / 2) : 1 - MathF.Pow(1 - p, ease == EaseType.easeOutQuad ? 2 : 4);
        var v = new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
        if (scale) transform.localScale = v;
        else transform.position = v;
    }
}
