// Stand-in for Unity's player loop, time and coroutines (there is no engine on these machines). StandInLoop is
// the host's part, which Unity has no API for: Step runs one frame, Reset clears all.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class StandInLoop
{
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static readonly List<(MonoBehaviour owner, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
    internal static readonly List<Object> destroys = new List<Object>();
    static float fixedTimeLeft;

    /// <summary>
    /// One frame: Start, fixed steps (FixedUpdate, physics, WaitForFixedUpdate), Update, coroutines, Invoke
    /// timers, LateUpdate, then destroys and scene loads.
    /// </summary>
    public static void Step(float deltaTime)
    {
        Time.frameCount++;
        Time.deltaTime = deltaTime * Time.timeScale;
        Time.now += Time.deltaTime;
        for (var waiting = Waiting(); waiting.Count > 0; waiting = Waiting())
        {
            waiting.ForEach(b => b.started = true);
            Send(waiting, "Start");
        }
        // Unlike Unity, which caps a frame's delta at Time.maximumDeltaTime, this stub adds the
        // whole scaled delta to the fixed-step budget, so one long Step runs as many FixedUpdate
        // and physics steps as fit in it.
        for (fixedTimeLeft += Time.deltaTime; fixedTimeLeft >= Time.fixedDeltaTime; fixedTimeLeft -= Time.fixedDeltaTime)
        {
            float frameDeltaTime = Time.deltaTime;
            Time.deltaTime = Time.fixedDeltaTime;
            Send(Started(), "FixedUpdate");
            foreach (var body in Components<Rigidbody>())
            {
                body.Simulate(Time.fixedDeltaTime);
            }
            Resume(c => c.wait is WaitForFixedUpdate);
            Time.deltaTime = frameDeltaTime;
        }
        Send(Started(), "Update");
        Resume(c => c.frame < Time.frameCount && !(c.wait is WaitForFixedUpdate || c.wait is Coroutine)
            && !(c.wait is WaitForSeconds && Time.now < c.resumeAt));
        foreach (var invoke in invokes.Where(i => i.time <= Time.now).ToArray())
        {
            invokes.Remove(invoke);
            if (invoke.owner != null)
            {
                invoke.owner.Call(invoke.method);
            }
        }
        Send(Started(), "LateUpdate");
        while (destroys.Count > 0 || SceneManager.loads.Count > 0)
        {
            foreach (var destroyed in destroys.ToArray())
            {
                destroys.Remove(destroyed);
                DestroyNow(destroyed);
            }
            if (SceneManager.loads.Count > 0)
            {
                var load = SceneManager.loads[0];
                SceneManager.loads.RemoveAt(0);
                SceneManager.Load(load.name, load.mode);
            }
        }
    }

    public static void Reset()
    {
        foreach (var gameObject in objects)
        {
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
        }
        objects.Clear();
        coroutines.Clear();
        invokes.Clear();
        destroys.Clear();
        fixedTimeLeft = 0;
        Time.now = 0;
        Time.deltaTime = 0;
        Time.frameCount = 0;
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        SceneManager.Reset();
        Application.ClearListeners();
        Rewired.ReInput.players.Clear();
    }

    internal static IEnumerable<T> Components<T>() => objects.ToArray().SelectMany(o => o.components.OfType<T>().ToArray());

    static List<MonoBehaviour> Waiting() => Components<MonoBehaviour>().Where(b => !b.started && b.isActiveAndEnabled).ToList();

    static List<MonoBehaviour> Started() => Components<MonoBehaviour>().Where(b => b.started && b.isActiveAndEnabled).ToList();

    static void Send(List<MonoBehaviour> behaviours, string message)
    {
        foreach (var behaviour in behaviours.Where(b => b.isActiveAndEnabled))
        {
            behaviour.Call(message);
        }
    }

    static void Resume(Func<Coroutine, bool> ready)
    {
        foreach (var coroutine in coroutines.ToArray())
        {
            if (!coroutine.done && ready(coroutine))
            {
                coroutine.Resume();
            }
        }
        coroutines.RemoveAll(c => c.done);
    }

    internal static void DestroyNow(Object target)
    {
        if (target.destroyed)
        {
            return;
        }
        if (target is GameObject gameObject)
        {
            gameObject.SetActive(false);
            foreach (var child in gameObject.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            foreach (var component in gameObject.components.ToArray())
            {
                DestroyNow(component);
            }
            gameObject.transform.SetParent(null, false);
            objects.Remove(gameObject);
        }
        else if (target is Component component)
        {
            if (component is MonoBehaviour behaviour && behaviour.awoken)
            {
                if (behaviour.isActiveAndEnabled)
                {
                    behaviour.Call("OnDisable");
                }
                behaviour.StopAllCoroutines();
                behaviour.Call("OnDestroy");
            }
            component.gameObject.components.Remove(component);
        }
        target.destroyed = true;
    }
}

public class Time
{
    internal static double now;

    public static float time => (float)now;

    /// <summary>
    /// This is the step's delta times timeScale, and fixedDeltaTime while fixed steps run, with no
    /// cap from a maximumDeltaTime as Unity applies.
    /// </summary>
    public static float deltaTime { get; internal set; }

    public static float fixedDeltaTime { get; set; } = 0.02f;

    public static float timeScale { get; set; } = 1;

    public static int frameCount { get; internal set; }
}

public class YieldInstruction
{
}

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public sealed class WaitForFixedUpdate : YieldInstruction
{
}

/// <summary>
/// A yield instruction that waits while keepWaiting is true; it runs as a nested coroutine.
/// </summary>
public abstract class CustomYieldInstruction : IEnumerator
{
    public abstract bool keepWaiting { get; }

    public object Current => null;

    public bool MoveNext() => keepWaiting;

    public void Reset()
    {
    }
}

public sealed class Coroutine : YieldInstruction
{
    internal readonly MonoBehaviour owner;
    readonly IEnumerator routine;
    Coroutine waiter;
    internal object wait;
    internal int frame;
    internal double resumeAt;
    internal bool done;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        this.owner = owner;
        this.routine = routine;
    }

    /// <summary>
    /// Runs to the next yield; a nested IEnumerator or Coroutine is waited for, and resumes this one when it ends.
    /// </summary>
    internal void Resume()
    {
        while (!done)
        {
            bool more = false;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
            }
            if (done)
            {
                return;
            }
            if (!more)
            {
                done = true;
                if (waiter != null && waiter.wait == this)
                {
                    waiter.Resume();
                }
                return;
            }
            wait = routine.Current is IEnumerator nested ? owner.StartCoroutine(nested) : routine.Current;
            frame = Time.frameCount;
            if (wait is WaitForSeconds seconds)
            {
                resumeAt = Time.now + seconds.seconds;
            }
            if (wait is Coroutine child)
            {
                if (child.done)
                {
                    continue;
                }
                child.waiter = this;
            }
            return;
        }
    }
}
