/*
 * Builds each scene's objects in code when it loads: "Game Shared" gets the camera and the
 * sleepiness bar, and every other name except "CS Ending" gets a player, the wave storage and a
 * game controller with four state objects. Objects are made inactive, given their components and
 * fields, then activated, so their Awake and OnEnable see finished references. Register must run
 * before the first LoadScene, because only scenes loaded after it are built.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes, made as the engine's scene loader would make them on sceneLoaded: "Game Shared", and any other
/// name but "CS Ending" as a level.
/// </summary>
public static class Scenes
{
    public static ProgressBar sleepinessBar;

    /// <summary>
    /// Each call adds another handler, so calling it twice builds every scene twice.
    /// </summary>
    public static void Register()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "Game Shared")
            {
                MakeGameShared();
            }
            else if (scene.name != "CS Ending")
            {
                MakeLevel();
            }
        };
    }

    /// <summary>
    /// Fills a serialized field, private ones too, as a scene file does.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        // Only the target's own type is searched for a private field; a name that is not found
        // gives null from GetField, so SetValue throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Creates a named object under parent (null for a scene root) at the parent's position; made
    /// with active false, its components are not woken until it is activated.
    /// </summary>
    static GameObject Make(string name, Transform parent, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(active);
        gameObject.transform.SetParent(parent, false);
        return gameObject;
    }

    static CoroutineCommandBehavior Command(GameObject gameObject, float duration, string log)
    {
        var command = gameObject.AddComponent<CoroutineCommandBehavior>();
        command.duration = duration;
        command.onExecute.AddListener(() => Debug.Log(log));
        return command;
    }

    static void MakeLevel()
    {
        GameObject player = Make("Player", null, false);
        player.tag = "Player";
        player.AddComponent<Player>();
        var sleeper = player.AddComponent<PlayerSleeper>();
        // At 5 points a second against the default maxSleepness of 100, the sleepiness bar fills
        // in 20 seconds.
        sleeper.sleepness = player.AddComponent<IntBehaviour>();
        sleeper.constantSleepnessPerSecond = 5;
        player.AddComponent<PlayerGenreSetting>();
        var body = Make("Body", player.transform).AddComponent<PlayerBody>();
        body.headRigidbody = Make("Head", body.transform).AddComponent<Rigidbody>();
        Make("Walker", player.transform).AddComponent<StickyWalker>();
        GameObject input = Make("Input", player.transform);
        input.AddComponent<PlayerActionDash>();
        Set(player.GetComponent<Player>(), "inputs", new List<GameObject> { input });
        player.SetActive(true);

        var saver = ScriptableObject.CreateInstance<SavableIntAsset>();
        // The name is the save-slot key that SavableIntAsset reads and writes.
        saver.name = "Last Game Wave";
        GameObject waves = Make("Game Waves", null, false);
        Set(waves.AddComponent<GameWavesStorage>(), "lastGameWaveSaver", saver);
        waves.SetActive(true);

        GameObject controller = Make("Game Controller", null, false);
        controller.tag = "GameController";
        controller.AddComponent<GameSceneController>();
        GameObject opening = Make("Opening", controller.transform, false);
        opening.AddComponent<GameSceneStateOpening>().openingCommand = Command(opening, 2, "Opening command: the level opens");
        Make("Game", controller.transform, false).AddComponent<GameSceneStateGame>();
        GameObject ending = Make("Ending", controller.transform, false);
        var endingState = ending.AddComponent<GameSceneStateEnding>();
        endingState.winCommand = Command(ending, 1, "Win command: the level is won");
        endingState.loseCommand = Command(ending, 1, "Lose command: the level is lost");
        Make("Pause", controller.transform, false).AddComponent<GameSceneStatePause>().freezeTime = true;
        // The state objects stay inactive here; a state's BeginState activates its object when the
        // machine enters that state.
        controller.SetActive(true);
    }

    static void MakeGameShared()
    {
        GameObject camera = Make("Main Camera", null);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        GameObject bar = Make("Sleepiness Bar", null);
        // Set only when "Game Shared" loads; ProgressBar's RequireComponent adds the Image it
        // fills first.
        sleepinessBar = bar.AddComponent<ProgressBar>();
        bar.AddComponent<PlayerSleeperProgressDisplayer>().progressBar = sleepinessBar;
    }
}
