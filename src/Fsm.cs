/*
 * A state machine over state components keyed by StateId: AddStates registers them and hands them
 * the owner, and GotoState ends the current state, raises StateChange, then begins the new one.
 */
using System.Collections.Generic;

public class Fsm<TOwner, TStateId>
{
    public delegate void StateChangeHandler(TStateId newStateId, TStateId previousStateId);

    public event StateChangeHandler StateChange;

    public SimpleFsmStateMonobehavior<TOwner, TStateId> CurrentState { get; private set; }

    public Fsm(TOwner owner)
    {
        this.owner = owner;
    }

    public void AddStates(IEnumerable<SimpleFsmStateMonobehavior<TOwner, TStateId>> newStates)
    {
        foreach (var state in newStates)
        {
            state.Owner = owner;
            states[state.StateId] = state;
        }
    }

    public void GotoState(TStateId id)
    {
        // Before the first switch there is no current state, so handlers and BeginState get
        // default(TStateId) as the previous id.
        TStateId previous = default(TStateId);
        if (CurrentState != null)
        {
            previous = CurrentState.StateId;
            CurrentState.EndState(id);
        }
        // An unregistered id throws KeyNotFoundException after the old state has already been
        // ended.
        CurrentState = states[id];
        StateChange?.Invoke(id, previous);
        CurrentState.BeginState(previous);
    }

    readonly TOwner owner;
    readonly Dictionary<TStateId, SimpleFsmStateMonobehavior<TOwner, TStateId>> states =
        new Dictionary<TStateId, SimpleFsmStateMonobehavior<TOwner, TStateId>>();
}
