/*
 * Beginning a state activates its game object and ending it deactivates it; Fsm sets Owner when it
 * registers the state.
 */
using UnityEngine;

public abstract class SimpleFsmStateMonobehavior<TOwner, TStateId> : MonoBehaviour
{
    public abstract TStateId StateId { get; }

    public TOwner Owner { get; set; }

    public virtual void BeginState(TStateId previousState)
    {
        gameObject.SetActive(true);
    }

    public virtual void EndState(TStateId newState)
    {
        gameObject.SetActive(false);
    }
}
