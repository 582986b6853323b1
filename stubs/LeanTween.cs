// Stand-in for the LeanTween tweening library: not LeanTween. Moves, scales and values over time on the engine's
// frame loop, with the ease applied and the completion callback called at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only five eases. LeanTween's LeanTweenType has many more, such as easeOutBack and easeOutBounce,
/// which this enum lacks.
/// </summary>
public enum LeanTweenType { notUsed, linear, easeInQuad, easeOutQuad, easeInOutQuad }

public class LTDescr
{
    internal GameObject target;
    internal float duration, elapsed;
    internal Action<float> apply;
    internal Action onComplete;
    internal LeanTweenType ease = LeanTweenType.linear;

    public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }

    internal float Eased(float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return t * (2 - t);
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
            default: return t;
        }
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(GameObject target, float time, Action<float> apply)
    {
        var d = new LTDescr { target = target, duration = time, apply = apply };
        tweens.Add(d);
        return d;
    }

    public static LTDescr move(GameObject go, Vector3 to, float time)
    {
        var from = go.transform.position;
        return Add(go, time, t => go.transform.position = Vector3.LerpUnclamped(from, to, t));
    }

    public static LTDescr scale(GameObject go, Vector3 to, float time)
    {
        var from = go.transform.localScale;
        return Add(go, time, t => go.transform.localScale = Vector3.LerpUnclamped(from, to, t));
    }

    public static LTDescr value(GameObject go, Action<float> callOnUpdate, float from, float to, float time) =>
        Add(go, time, t => callOnUpdate(from + (to - from) * t));


    /// <summary>Advances every tween by dt seconds; called by the engine's frame loop.</summary>
    public static void Tick(float dt)
    {
        foreach (var d in tweens.ToArray())
        {
            if (d.target == null) { tweens.Remove(d); continue; }
            d.elapsed += dt;
            if (d.elapsed < 0) continue;
            float t = d.duration <= 0 ? 1 : Math.Min(1, d.elapsed / d.duration);
            d.apply(d.Eased(t));
            if (t >= 1)
            {
                tweens.Remove(d);
                d.onComplete?.Invoke();
            }
        }
    }

    public static void Clear() => tweens.Clear();
}
