/*
 * Gameplay state that gives the player control and listens for a Finish or PlayerDead message,
 * either of which switches to Ending. If the player is already dead on entry, it goes straight to
 * Ending. While this state is running, pressing the PauseGame button of Rewired player 0 switches
 * to Pause. EndState removes control and both listeners.
 */
using UnityEngine;
using Rewired;

/// <summary>
/// Game environment state game.
/// </summary>
public class GameSceneStateGame : GameSceneState
{
    public override GameSceneController.StateTypes StateId
    {
        get
        {
            return GameSceneController.StateTypes.Game;
        }
    }

    public override void BeginState(GameSceneController.StateTypes previousState)
    {
        base.BeginState(previousState);

        if (!Player.Instance.IsDead)
        {
            Player.Instance.Controllable = true;
            Messenger.AddListener(GameMessageTypes.Finish, OnGameEnd);
            Messenger.AddListener(GameMessageTypes.PlayerDead, OnGameEnd);
        }
        else
        {
            Owner.FiniteStateMachine.GotoState(GameSceneController.StateTypes.Ending);
        }

        rewiredPlayer = ReInput.players.GetPlayer(0);
    }

    public override void EndState(GameSceneController.StateTypes newState)
    {
        base.EndState(newState);

        Player.Instance.Controllable = false;

        // These removals mirror the two AddListener calls in BeginState, so entering the state
        // repeatedly does not stack handlers.
        Messenger.RemoveListener(GameMessageTypes.Finish, OnGameEnd);
        Messenger.RemoveListener(GameMessageTypes.PlayerDead, OnGameEnd);
    }

    /// <summary>
    /// Shared by both messages; the message data is ignored.
    /// </summary>
    private void OnGameEnd(object data)
    {
        Owner.FiniteStateMachine.GotoState(GameSceneController.StateTypes.Ending);
    }

    private void Update()
    {
        if (rewiredPlayer != null)
        {
            if (rewiredPlayer.GetButtonDown("PauseGame"))
            {
                Owner.FiniteStateMachine.GotoState(GameSceneController.StateTypes.Pause);
            }
        }
    }

    private Rewired.Player rewiredPlayer;
}
