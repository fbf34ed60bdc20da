// Small working replacement for the LeanTween library, which can't be had here: value and scale
// start linear tweens that a hidden runner object advances frame by frame in scaled time; cancel
// drops an object's tweens.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    // Each tween takes a frame's time and says whether it has ended.
    readonly List<(GameObject target, Func<float, bool> step)> tweens = new List<(GameObject, Func<float, bool>)>();

    // Calls callOnUpdate with values from `from` to `to`, ending on `to`.
    public static void value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time) =>
        Add(gameObject, t => callOnUpdate(from + (to - from) * t), time);

    // Brings localScale from its value now to `to`.
    public static void scale(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = gameObject.transform.localScale;
        Add(gameObject, t => gameObject.transform.localScale = Vector3.Lerp(from, to, t), time);
    }

    public static void cancel(GameObject gameObject)
    {
        if (runner) runner.tweens.RemoveAll(tween => ReferenceEquals(tween.target, gameObject));
    }

    static void Add(GameObject target, Action<float> apply, float time)
    {
        if (!runner)
        {
            var go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTween>();
        }
        float elapsed = 0;
        runner.tweens.Add((target, deltaTime =>
        {
            if (!target) return true;
            elapsed += deltaTime;
            apply(Math.Min(elapsed / time, 1f));
            return elapsed >= time;
        }));
    }

    void Update()
    {
        foreach (var tween in tweens.ToList()) if (tweens.Contains(tween) && tween.step(Time.deltaTime)) tweens.Remove(tween);
    }
}
