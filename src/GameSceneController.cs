/*
 * Drives a game scene through a finite state machine with the states Opening, Game, Ending and
 * Pause. The states are the GameSceneState components found under this object, including inactive
 * ones. The machine is built lazily on first access and enters Opening at once, and Start enters
 * Opening again after running the black-screen transition. Awake loads the shared scene additively
 * when it is not already present and syncs TempGameData.currentLevelIndex from the level info.
 * That level info is resolved lazily from the active scene name, and other components reach this
 * controller through the static Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Game scene controller.
/// </summary>
public class GameSceneController : MonoBehaviour
{
    public enum StateTypes
    {
        Opening,
        Game,
        Ending,
        Pause
    }

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static GameSceneController Instance
    {
        get
        {
            // Resolved by the static finder declared below, which is created with the name
            // GameController.
            return instanceFinder.Instance;
        }
    }

    /// <summary>
    /// Gets the current state identifier.
    /// </summary>
    public StateTypes CurrentStateType
    {
        get
        {
            // Reading FiniteStateMachine builds the machine on first use, so this works even
            // before Start has run.
            return FiniteStateMachine.CurrentState.StateId;
        }
    }

    /// <summary>
    /// Gets the FSM.
    /// </summary>
    /// <value>The FSM.</value>
    public Fsm<GameSceneController, StateTypes> FiniteStateMachine
    {
        get
        {
            if (finiteStateMachine == null)
            {
                finiteStateMachine = new Fsm<GameSceneController, StateTypes>(this);
                // Passing true includes inactive children, so state objects may start disabled and
                // still be registered.
                finiteStateMachine.AddStates(GetComponentsInChildren<GameSceneState>(true));
                finiteStateMachine.GotoState(StateTypes.Opening);
            }
            return finiteStateMachine;
        }
    }

    public GameLevelInfo LevelInfo
    {
        get
        {
            if (levelInfo == null)
            {
                string sceneName = SceneManager.GetActiveScene().name;
                // The first info whose name is a substring of the scene name wins, so if Level1 is
                // listed before Level10, a scene named Level10 matches Level1.
                levelInfo = GameLevelInfoStorage.Instance.Infos.Find((info) =>
                {
                    return sceneName.Contains(info.name);
                });
                if (levelInfo != null)
                {
                    Debug.LogFormat("GameLevelInfo set to {0} by scene name {1}", levelInfo, sceneName);
                }
                else
                {
                    Debug.LogWarningFormat("Not set gameLevelInfo, and cannot find GameLevelInfo by scene name {0}. Use 1st GameLevelInfo.", sceneName);
                    // Falls back to the first entry, and indexing throws if the storage list is
                    // empty.
                    levelInfo = GameLevelInfoStorage.Instance.Infos[0];
                }
            }
            return levelInfo;
        }
    }

    void Awake()
    {
        // The shared scene is loaded only when it is not already loaded, so reloading this scene
        // does not stack extra copies of it.
        if (!SceneManager.GetSceneByName("Game Shared").IsValid())
        {
            SceneManager.LoadScene("Game Shared", LoadSceneMode.Additive);
        }

        // Update current level index by level info.
        if (LevelInfo != null)
        {
            // LevelNumber counts from 1 and the index counts from 0, so level number 3 gives index
            // 2; the static field is written directly, bypassing the clamping property on
            // TempGameData.
            int levelIndex = LevelInfo.LevelNumber - 1;
            if (TempGameData.currentLevelIndex != levelIndex)
            {
                Debug.LogFormat("<color=green>Level index get from level info '{0}' is {1}, different from TempGameData.currentLevelIndex {2}. Update currentLevelIndex.</color>", LevelInfo, levelIndex, TempGameData.currentLevelIndex);
                TempGameData.currentLevelIndex = levelIndex;
            }
        }
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        GlobalBlackScreenTransition.Instance.TransitionIn(true);
        GlobalBlackScreenTransition.Instance.TransitionOut();

        // If the machine is first built at this point, this is the second GotoState(Opening) in a
        // row.
        FiniteStateMachine.GotoState(StateTypes.Opening);
    }

    /// <summary>
    /// Can be assigned in the Inspector; when left empty, LevelInfo resolves it from the scene
    /// name.
    /// </summary>
    [SerializeField]
    private GameLevelInfo levelInfo;

    /// <summary>
    /// The instance.
    /// </summary>
    private static ObjectInstanceFinder<GameSceneController> instanceFinder =
        new ObjectInstanceFinder<GameSceneController>("GameController");

    /// <summary>
    /// The finite state machine.
    /// </summary>
    Fsm<GameSceneController, StateTypes> finiteStateMachine;
}
