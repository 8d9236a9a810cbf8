// Stand-in for LeanTween: a small working replacement of the value tween the game calls, run each
// frame in game time from a hidden runner object.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    linear
}

public class LTDescr
{
    internal float from, to, time, passed;
    Action<float> onUpdate;
    Action onComplete;

    public LTDescr setEase(LeanTweenType easeType)
    {
        // The ease type is ignored and values always move linearly; LeanTween applies the chosen
        // ease curve.
        return this;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        this.onUpdate = onUpdate;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    internal bool Tick(float dt)
    {
        passed += dt;
        float t = time > 0 ? Math.Min(passed / time, 1) : 1;
        onUpdate?.Invoke(from + (to - from) * t);
        if (t >= 1)
        {
            onComplete?.Invoke();
        }
        return t >= 1;
    }
}

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr value(float from, float to, float time)
    {
        if (runner == null)
        {
            var g = new GameObject("~LeanTween");
            DontDestroyOnLoad(g);
            runner = g.AddComponent<LeanTween>();
        }
        var d = new LTDescr { from = from, to = to, time = time };
        runner.tweens.Add(d);
        return d;
    }

    void Update()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.Tick(Time.deltaTime))
            {
                tweens.Remove(d);
            }
        }
    }
}
