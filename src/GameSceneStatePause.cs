/*
 * Pause state that can optionally freeze time and returns to Game when the PauseGame button of
 * Rewired player 0 is pressed. With freezeTime set, the time scale is 0 on entry and goes back to
 * 1 on exit or when the object is destroyed.
 */
using UnityEngine;
using Rewired;

/// <summary>
/// Game environment state pause.
/// </summary>
public class GameSceneStatePause : GameSceneState
{
    public override GameSceneController.StateTypes StateId
    {
        get
        {
            return GameSceneController.StateTypes.Pause;
        }
    }

    /// <summary>
    /// When false, the pause state is entered without touching Time.timeScale.
    /// </summary>
    public bool freezeTime;

    public override void BeginState(GameSceneController.StateTypes previousState)
    {
        base.BeginState(previousState);

        if (freezeTime)
        {
            Time.timeScale = 0;
        }

        rewiredPlayer = ReInput.players.GetPlayer(0);
    }

    public override void EndState(GameSceneController.StateTypes newState)
    {
        base.EndState(newState);

        if (freezeTime)
        {
            // Always restores 1, not whatever scale was in effect before the pause.
            Time.timeScale = 1;
        }
    }

    private void Update()
    {
        if (rewiredPlayer != null)
        {
            if (rewiredPlayer.GetButtonDown("PauseGame"))
            {
                Owner.FiniteStateMachine.GotoState(GameSceneController.StateTypes.Game);
            }
        }
    }

    /// <summary>
    /// Sets the time scale to 1 whenever this object is destroyed with freezeTime on, whether or
    /// not Pause is current, so a scene load cannot leave time frozen.
    /// </summary>
    void OnDestroy()
    {
        if (freezeTime)
        {
            Time.timeScale = 1;
        }
    }

    private Rewired.Player rewiredPlayer;
}
