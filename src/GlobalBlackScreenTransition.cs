/*
 * A TransitionManager made on first access to Instance, on a new object kept across scene loads;
 * the CanvasGroup its base requires is added with it.
 */
using UnityEngine;

public class GlobalBlackScreenTransition : TransitionManager
{
    public static GlobalBlackScreenTransition Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("Global Black Screen Transition").AddComponent<GlobalBlackScreenTransition>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    static GlobalBlackScreenTransition instance;
}
