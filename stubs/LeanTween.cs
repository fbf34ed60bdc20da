// Small working replacement for the LeanTween library, which can't be had here: value and scale
// start linear tweens that a hidden runner object advances frame by frame in scaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    // Each tween takes a frame's time and says whether it has ended.
    readonly List<Func<float, bool>> tweens = new List<Func<float, bool>>();

    // Calls callOnUpdate with values from `from` to `to`, ending on `to`.
    public static void value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time) =>
        Add(gameObject, t => callOnUpdate(from + (to - from) * t), time);

    // Brings localScale from its value now to `to`.
    public static void scale(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = gameObject.transform.localScale;
        Add(gameObject, t => gameObject.transform.localScale = Vector3.Lerp(from, to, t), time);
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
        runner.tweens.Add(deltaTime =>
        {
            if (!target) return true;
            elapsed += deltaTime;
            apply(Math.Min(elapsed / time, 1f));
            return elapsed >= time;
        });
    }

    void Update()
    {
        foreach (Func<float, bool> tween in tweens.ToList()) if (tween(Time.deltaTime)) tweens.Remove(tween);
    }
}
