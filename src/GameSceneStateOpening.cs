/*
 * Opening state that removes player control and sets constant sleepiness to zero, then runs the
 * opening command coroutine. When that coroutine finishes, it switches to Game. EndState restores
 * the sleepiness scale to 1.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Game environment state opening.
/// </summary>
public class GameSceneStateOpening : GameSceneState
{
    public override GameSceneController.StateTypes StateId
    {
        get
        {
            return GameSceneController.StateTypes.Opening;
        }
    }

    public CoroutineCommandBehavior openingCommand;

    /// <summary>
    /// When the state begins.
    /// </summary>
    public override void BeginState(GameSceneController.StateTypes previousState)
    {
        base.BeginState(previousState);

        Player.Instance.Controllable = false;

        Player.Instance.Sleeper.constantSleepnessScale = 0;

        StartCoroutine(ExecuteOpeningCommand());
    }

    /// <summary>
    /// When the state ends.
    /// </summary>
    public override void EndState(GameSceneController.StateTypes newState)
    {
        Player.Instance.Sleeper.constantSleepnessScale = 1;

        base.EndState(newState);
    }

    private IEnumerator ExecuteOpeningCommand()
    {
        // Gameplay starts only after the whole opening command coroutine has completed.
        yield return StartCoroutine(openingCommand.ExecuteCoroutine());

        Owner.FiniteStateMachine.GotoState(GameSceneController.StateTypes.Game);
    }
}
