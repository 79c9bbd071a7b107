using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays the host's part for a level in the stand-in. Usage: Example [scene name] [seconds].
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string sceneName = args.Length > 0 ? args[0] : "Level1";
        float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 10;
        Scenes.Register();
        SceneManager.LoadScene(sceneName);
        for (int frame = 1; frame <= seconds * 60; frame++)
        {
            StandInLoop.Step(1 / 60f);
            if (frame % 60 == 0 && GameSceneController.Instance != null)
            {
                Console.WriteLine("[{0} s] state: {1}, sleepiness bar: {2:F2}", frame / 60, GameSceneController.Instance.CurrentStateType,
                    Scenes.sleepinessBar.CurrentProgress);
            }
        }
    }
}
