// Stand-in for Unity's UnityEngine.Events (there is no engine on these machines).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();

public delegate void UnityAction<T0>(T0 arg0);

public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

/// <summary>
/// Listeners added at run time; a listener may add or remove listeners while the event is invoked.
/// </summary>
[Serializable]
public abstract class UnityEventBase<TAction> where TAction : Delegate
{
    [NonSerialized]
    readonly List<TAction> calls = new List<TAction>();

    public void AddListener(TAction call) => calls.Add(call);

    public void RemoveListener(TAction call) => calls.Remove(call);

    protected TAction[] Calls => calls.ToArray();
}

[Serializable]
public class UnityEvent : UnityEventBase<UnityAction>
{
    public void Invoke()
    {
        foreach (var call in Calls)
        {
            call();
        }
    }
}

[Serializable]
public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
{
    public void Invoke(T0 arg0)
    {
        foreach (var call in Calls)
        {
            call(arg0);
        }
    }
}
