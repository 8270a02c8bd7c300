// Stand-in for the LeanTween tweening plugin: a plain stand-in written from the game's calls
// (LeanTween.move, LeanTween.scale and LTDescr.setOnComplete), not from the plugin's code.
// Each tween is a small component on the tweened object that moves or scales it in a straight
// line over game time (Time.deltaTime), then calls its completion. A destroyed object takes its
// tweens with it, so their completions never run.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
    /// <summary>
    /// Moves obj (world position) to 'to' over 'time' seconds.
    /// </summary>
    public static LTDescr move(GameObject obj, Vector3 to, float time)
    {
        return LeanTweenRunner.Begin(obj, LTDescr.Kind.Move, obj.transform.position, to, time);
    }

    /// <summary>
    /// Scales obj (local scale) to 'to' over 'time' seconds.
    /// </summary>
    public static LTDescr scale(GameObject obj, Vector3 to, float time)
    {
        return LeanTweenRunner.Begin(obj, LTDescr.Kind.Scale, obj.transform.localScale, to, time);
    }
}

/// <summary>
/// What one tween does; returned by LeanTween.move/scale so a completion can be attached.
/// </summary>
public class LTDescr
{
    internal enum Kind { Move, Scale }

    internal Kind kind;
    internal Vector3 from;
    internal Vector3 to;
    internal float time;
    internal Action onComplete;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}

/// <summary>
/// Drives one LTDescr on the object it was added to.
/// </summary>
public class LeanTweenRunner : MonoBehaviour
{
    // The runners LeanTween itself started. A copy made by Instantiate of a tweened object is
    // not among them and removes itself: a tween belongs to the object it was started on.
    private static readonly HashSet<LeanTweenRunner> started = new HashSet<LeanTweenRunner>();

    internal LTDescr descr;
    private float elapsed;

    internal static LTDescr Begin(GameObject obj, LTDescr.Kind kind, Vector3 from, Vector3 to, float time)
    {
        started.RemoveWhere(r => r == null);
        LTDescr descr = new LTDescr();
        descr.kind = kind;
        descr.from = from;
        descr.to = to;
        descr.time = time;
        LeanTweenRunner runner = obj.AddComponent<LeanTweenRunner>();
        runner.descr = descr;
        started.Add(runner);
        return descr;
    }

    private void Update()
    {
        if (!started.Contains(this) || descr == null)
        {
            Destroy(this);
            return;
        }

        elapsed += Time.deltaTime;
        // A small allowance so that 0.1 s is six frames of 1/60 s despite float rounding.
        bool done = descr.time <= 0f || elapsed >= descr.time - 0.0001f;
        float t = done ? 1f : elapsed / descr.time;
        Vector3 value = new Vector3(
            descr.from.x + (descr.to.x - descr.from.x) * t,
            descr.from.y + (descr.to.y - descr.from.y) * t,
            descr.from.z + (descr.to.z - descr.from.z) * t);
        if (descr.kind == LTDescr.Kind.Move)
        {
            transform.position = value;
        }
        else
        {
            transform.localScale = value;
        }

        if (done)
        {
            started.Remove(this);
            Destroy(this);
            if (descr.onComplete != null)
            {
                descr.onComplete();
            }
        }
    }
}
