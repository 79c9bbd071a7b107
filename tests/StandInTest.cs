using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh stand-in host for each test, with the example's scenes; any logged error or exception fails it.
/// </summary>
public abstract class StandInTest : IDisposable
{
    protected readonly List<string> log = new List<string>();

    protected StandInTest()
    {
        StandInLoop.Reset();
        Application.logMessageReceived += (text, stackTrace, type) => log.Add(type + ": " + text);
        Scenes.Register();
        TempGameData.currentLevelIndex = 0;
        TempGameData.lastGameWaveIndex = 0;
    }

    protected static GameSceneController.StateTypes State => GameSceneController.Instance.CurrentStateType;

    protected static void Run(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds / 0.05f); frame++)
        {
            StandInLoop.Step(0.05f);
        }
    }

    protected static void Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        Run(0.1f);
    }

    /// <summary>
    /// Loads Level1 and waits out the opening.
    /// </summary>
    protected static void StartPlay()
    {
        Load("Level1");
        Run(2.1f);
    }

    protected static Rewired.Player Input => Rewired.ReInput.players.GetPlayer(0);

    protected static void Press(string action)
    {
        Input.SetButton(action, false);
        Input.SetButton(action, true);
    }

    protected static GameObject Make<T>(out T component) where T : Component
    {
        component = new GameObject(typeof(T).Name).AddComponent<T>();
        return component.gameObject;
    }

    public void Dispose()
    {
        // Leaving Game removes its listeners from the static Messenger before the objects are forgotten.
        if (GameSceneController.Instance != null && State == GameSceneController.StateTypes.Game)
        {
            GameSceneController.Instance.FiniteStateMachine.GotoState(GameSceneController.StateTypes.Pause);
        }
        Assert.DoesNotContain(log, line => line.StartsWith("Error") || line.StartsWith("Exception"));
    }
}
