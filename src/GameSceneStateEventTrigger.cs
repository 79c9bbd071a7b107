/*
 * Fires UnityEvents as the game scene enters or leaves one chosen state, subscribing to the state
 * machine's StateChange only while enabled. On enable it also fires onEnter if the chosen state is
 * already current. Every switch into Ending additionally fires onWin or onLose, based on whether
 * the player is dead, whatever state was chosen.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Game scene state event trigger.
/// </summary>
public class GameSceneStateEventTrigger : MonoBehaviour
{
    public GameSceneController.StateTypes state;

    public UnityEvent onEnter;

    public UnityEvent onExit;

    [Space]

    public UnityEvent onWin;

    public UnityEvent onLose;

    private void OnEnable()
    {
        if (GameSceneController.Instance != null)
        {
            GameSceneController.Instance.FiniteStateMachine.StateChange += HandleGameSceneStateChanged;

            // in case trigger enabled later than state changed.
            if (GameSceneController.Instance.FiniteStateMachine.CurrentState.StateId == state)
                onEnter.Invoke();
        }
    }

    private void OnDisable()
    {
        if (GameSceneController.Instance != null)
        {
            GameSceneController.Instance.FiniteStateMachine.StateChange -= HandleGameSceneStateChanged;
        }
    }

    /// <summary>
    /// For a transition whose new and previous ids both equal the chosen state, only onEnter fires.
    /// </summary>
    private void HandleGameSceneStateChanged(GameSceneController.StateTypes newStateId, GameSceneController.StateTypes previousStateId)
    {
        // when state enter.
        if (newStateId == state)
            onEnter.Invoke();
        else if (previousStateId == state)
            onExit.Invoke();

        // when state ended.
        if (newStateId == GameSceneController.StateTypes.Ending)
        {
            // The player's death is read at the moment of the change, the same check the Ending
            // state uses for IsWin.
            if (Player.Instance.IsDead)
            {
                onLose.Invoke();
            }
            else
            {
                onWin.Invoke();
            }
        }
    }
}
