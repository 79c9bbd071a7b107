/*
 * Ending state that decides win or loss from whether the player is dead, removes player control
 * and sets constant sleepiness to zero. On a win with a known last wave saver, it deletes that
 * wave save and saves the active slot. It then runs the win or lose command coroutine, fades to
 * black, and either loads the ending scene or reloads the current scene. A loss also sends a
 * level-fail analytics event and a heatmap event at the player's head position, and EndState
 * restores the sleepiness scale to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

/// <summary>
/// Game environment state ending.
/// </summary>
public class GameSceneStateEnding : GameSceneState
{
    public override GameSceneController.StateTypes StateId
    {
        get
        {
            return GameSceneController.StateTypes.Ending;
        }
    }

    public bool IsWin { get; private set; }

    public CoroutineCommandBehavior winCommand;

    public CoroutineCommandBehavior loseCommand;

    /// <summary>
    /// When the state begins.
    /// </summary>
    public override void BeginState(GameSceneController.StateTypes previousState)
    {
        // Set before the base call, so anything the base BeginState triggers already sees the
        // result.
        IsWin = !Player.Instance.IsDead;

        base.BeginState(previousState);

        Player.Instance.Controllable = false;

        Player.Instance.Sleeper.constantSleepnessScale = 0;

        // Only a win with an existing saver clears progress, so a loss leaves that save data in
        // place.
        if (IsWin && SingletonMonoBehaviour<GameWavesStorage>.Instance != null
            && SingletonMonoBehaviour<GameWavesStorage>.Instance.LastGameWaveSaver != null)
        {
            Debug.LogFormat("Game win, delete progress save data: {0}", SingletonMonoBehaviour<GameWavesStorage>.Instance.LastGameWaveSaver);
            SingletonMonoBehaviour<GameWavesStorage>.Instance.LastGameWaveSaver.Delete();
            SaveSlotsStorage.ActiveSaveSlot.Save();
        }

        StartCoroutine(ExecuteEndingCommand());

        // analytics.
        if (SingletonMonoBehaviour<GameWavesStorage>.Instance != null)
        {
            // Only losses are reported; a win sends nothing from here.
            if (!IsWin)
            {
                AnalyticsEvent.LevelFail(SingletonMonoBehaviour<GameWavesStorage>.Instance.AnalyticsCurrentWaveLevelName, SingletonMonoBehaviour<GameWavesStorage>.Instance.AnalyticsCurrentWaveLevelIndex);
                var analyticsParam = new Dictionary<string, object>();
                analyticsParam["levelIndex"] = SingletonMonoBehaviour<GameWavesStorage>.Instance.AnalyticsCurrentWaveLevelIndex;
                UnityAnalyticsHeatmap.HeatmapEvent.Send("PlayerDeath", Player.Instance.Body.headRigidbody.position, analyticsParam);
            }
        }
    }

    /// <summary>
    /// When the state ends.
    /// </summary>
    public override void EndState(GameSceneController.StateTypes newState)
    {
        Player.Instance.Sleeper.constantSleepnessScale = 1;

        base.EndState(newState);
    }

    private IEnumerator ExecuteEndingCommand()
    {
        if (IsWin)
        {
            yield return StartCoroutine(winCommand.ExecuteCoroutine());
        }
        else
        {
            yield return StartCoroutine(loseCommand.ExecuteCoroutine());
        }
        // The scene load waits until both the outcome command and the fade to black have finished.
        yield return StartCoroutine(GlobalBlackScreenTransition.Instance.TransitionInCoroutine());

        if (IsWin)
        {
            SceneManager.LoadScene("CS Ending");
        }
        else
        {
            // A loss reloads the active scene by name, restarting the level, so this controller's
            // Awake and Start run again.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
