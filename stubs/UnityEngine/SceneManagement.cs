// Stand-in for Unity's scene management (there is no engine on these machines): scenes load at the end of the
// frame, as Unity does, and raise sceneLoaded.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement;

public enum LoadSceneMode
{
    Single,
    Additive
}

internal sealed class SceneData
{
    internal string name;
    internal bool loaded = true;
}

public struct Scene
{
    readonly SceneData data;

    internal Scene(SceneData data)
    {
        this.data = data;
    }

    public string name => data?.name;

    public bool IsValid() => data != null && data.loaded;
}

public static class SceneManager
{
    internal static readonly List<SceneData> scenes = new List<SceneData>();
    internal static readonly List<(string name, LoadSceneMode mode)> loads = new List<(string, LoadSceneMode)>();
    internal static SceneData active;
    internal static SceneData loading;
    internal static SceneData dontDestroyOnLoad;

    public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

    static SceneManager()
    {
        Reset();
    }

    internal static void Reset()
    {
        scenes.Clear();
        loads.Clear();
        active = new SceneData { name = "" };
        scenes.Add(active);
        dontDestroyOnLoad = new SceneData { name = "DontDestroyOnLoad" };
        sceneLoaded = null;
    }

    public static Scene GetActiveScene() => new Scene(active);

    public static Scene GetSceneByName(string name) => new Scene(scenes.FirstOrDefault(s => s.name == name));

    public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
    {
        loads.Add((sceneName, mode));
    }

    /// <summary>
    /// Single destroys every object not kept by DontDestroyOnLoad; objects made in the sceneLoaded handlers
    /// belong to the new scene.
    /// </summary>
    internal static void Load(string name, LoadSceneMode mode)
    {
        var scene = new SceneData { name = name };
        if (mode == LoadSceneMode.Single)
        {
            foreach (var gameObject in StandInLoop.objects.Where(o => o.transform.parent == null && o.sceneData != dontDestroyOnLoad).ToArray())
            {
                StandInLoop.DestroyNow(gameObject);
            }
            scenes.ForEach(s => s.loaded = false);
            scenes.Clear();
            active = scene;
        }
        scenes.Add(scene);
        loading = scene;
        sceneLoaded?.Invoke(new Scene(scene), mode);
        loading = null;
    }
}
