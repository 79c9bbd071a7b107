using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using StateTypes = GameSceneController.StateTypes;

public class LevelFlowTests : StandInTest
{
    [Fact]
    public void LevelStartFindsTheLevelInfoLoadsGameSharedOnceAndOpensFromBlack()
    {
        int sharedLoads = 0;
        // The handler is attached before Load so it sees every scene raised during level start. A
        // count of exactly 1 shows "Game Shared" is loaded once, not once per level.
        SceneManager.sceneLoaded += (scene, mode) => sharedLoads += scene.name == "Game Shared" ? 1 : 0;
        Load("Level2");
        CanvasGroup blackScreen = GlobalBlackScreenTransition.Instance.GetComponent<CanvasGroup>();
        // Load runs two frames, and the black screen is still fully opaque then, with the level
        // index taken from "Level2".
        Assert.Equal((1, StateTypes.Opening, 1f), (TempGameData.currentLevelIndex, State, blackScreen.alpha));
        // 22 frames is enough for the black screen to fade to 0.
        Run(1.1f);
        Assert.Equal((0f, 1), (blackScreen.alpha, sharedLoads));
    }

    [Fact]
    public void AnUnknownSceneNameFallsBackToTheFirstLevelInfo()
    {
        // A nonzero index shows that the fallback also resets the level index to 0.
        TempGameData.currentLevelIndex = 3;
        Load("Bonus Stage");
        Assert.Equal(("Level1", 0), (GameSceneController.Instance.LevelInfo.name, TempGameData.currentLevelIndex));
        // A warning is allowed here because the base class fails a test only on lines that start
        // with "Error" or "Exception".
        Assert.Contains(log, line => line.StartsWith("Warning: Not set gameLevelInfo"));
    }

    [Fact]
    public void OpeningLocksThePlayerAndFreezesSleepinessUntilItsCommandEnds()
    {
        Load("Level1");
        Assert.Equal((false, 0f), (Player.Instance.Controllable, Player.Instance.Sleeper.constantSleepnessScale));
        Assert.Contains("Log: Opening command: the level opens", log);
        // 1.6 s after the load request the opening is still running, and by 2.2 s it has ended.
        // This brackets the end of the opening command between those times.
        Run(1.5f);
        Assert.Equal(StateTypes.Opening, State);
        Run(0.6f);
        Assert.Equal((StateTypes.Game, true, 1f), (State, Player.Instance.Controllable, Player.Instance.Sleeper.constantSleepnessScale));
    }

    [Fact]
    public void APlayerDeadBeforePlayGoesStraightToEndingAnnouncedInOrder()
    {
        Load("Level1");
        string changes = "";
        // Listeners get (next, previous). The line is built as previous>next, so the expected
        // string shows both transitions in the order they were raised.
        GameSceneController.Instance.FiniteStateMachine.StateChange += (next, previous) => changes += previous + ">" + next + " ";
        Player.Instance.Kill();
        Run(2.1f);
        Assert.Equal("Opening>Game Game>Ending ", changes);
    }

    [Fact]
    public void PauseGameFreezesTimeAndResumes()
    {
        StartPlay();
        // Press releases and then presses the button, so the next frame sees a fresh press. The
        // second Press toggles back.
        Press("PauseGame");
        Run(0.05f);
        Assert.Equal((StateTypes.Pause, 0f), (State, Time.timeScale));
        Press("PauseGame");
        Run(0.05f);
        Assert.Equal((StateTypes.Game, 1f), (State, Time.timeScale));
    }

    [Fact]
    public void LeavingTheScenePausedRestoresTime()
    {
        StartPlay();
        Press("PauseGame");
        Run(0.05f);
        // The controller is destroyed while paused. One frame later time scale must be back to 1.
        Object.Destroy(GameSceneController.Instance.gameObject);
        Run(0.05f);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AWinDeletesTheWaveSaveSavesTheSlotAndLoadsTheEndingScene()
    {
        string slotFile = Path.Combine(Application.persistentDataPath, "save_slot_0.json");
        // The file is deleted first so that the read below sees only what this test's win wrote.
        File.Delete(slotFile);
        StartPlay();
        // A stored wave index is set, so the win has something to delete from the slot save.
        SingletonMonoBehaviour<GameWavesStorage>.Instance.LastGameWaveSaver.Value = 4;
        Messenger.Broadcast(GameMessageTypes.Finish, null, MessengerMode.REQUIRE_LISTENER);
        Assert.Contains("Log: Win command: the level is won", log);
        Assert.DoesNotContain("Last Game Wave", File.ReadAllText(slotFile));
        // The win holds the level for more than 1.9 s and loads "CS Ending" before 2.1 s.
        Run(1.9f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Run(0.2f);
        Assert.Equal("CS Ending", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ALossSendsAnalyticsAndReloadsTheLevel()
    {
        StartPlay();
        Player deadPlayer = Player.Instance;
        deadPlayer.Kill();
        Assert.Contains("Log: Lose command: the level is lost", log);
        Assert.Contains("Log: Analytics event LevelFail: levelName Level1 0, levelIndex 0", log);
        Assert.Contains("Log: Heatmap event PlayerDeath at (0.00, 0.00, 0.00) levelIndex 0", log);
        Run(2.1f);
        // Reloading the level destroys the old player. The fresh Player.Instance is alive and the
        // controller is back in Opening.
        Assert.True(deadPlayer == null);
        Assert.Equal((false, StateTypes.Opening), (Player.Instance.IsDead, State));
    }

    [Theory]
    [InlineData(true, "enter exit lose ")]
    [InlineData(false, "enter exit win ")]
    public void StateEventTriggerFiresOnEnterExitAndTheOutcome(bool kill, string expected)
    {
        Load("Level1");
        string fired = "";
        GameObject gameObject = Make(out GameSceneStateEventTrigger trigger);
        // The trigger stays inactive until its state and listeners are set, so activation sees the
        // full setup.
        gameObject.SetActive(false);
        trigger.state = StateTypes.Game;
        trigger.onEnter.AddListener(() => fired += "enter ");
        trigger.onExit.AddListener(() => fired += "exit ");
        trigger.onWin.AddListener(() => fired += "win ");
        trigger.onLose.AddListener(() => fired += "lose ");
        gameObject.SetActive(true);
        // 2.1 s ends the opening, and entering Game fires "enter". The kill or the Finish message
        // then fires "exit" before the outcome.
        Run(2.1f);
        if (kill)
        {
            Player.Instance.Kill();
        }
        else
        {
            Messenger.Broadcast(GameMessageTypes.Finish, null, MessengerMode.DONT_REQUIRE_LISTENER);
        }
        Assert.Equal(expected, fired);
    }

    [Fact]
    public void GotoStateByNameSwitchesAndAnUnknownNameDoesNothing()
    {
        Load("Level1");
        Make(out GameSceneControllerFunctions functions);
        functions.GotoState("Pause");
        // The lookup is case-sensitive: "pause" matches no state and leaves the controller in
        // Pause.
        functions.GotoState("pause");
        Assert.Equal(StateTypes.Pause, State);
    }

    [Fact]
    public void TempGameDataClampsAndReadsTheSavable()
    {
        Make(out TempGameData data);
        // Setting -1 through the instance property yields a static index of 0, and the wave index
        // is read from the asset's Value.
        data.CurrentLevelIndex = -1;
        var savable = ScriptableObject.CreateInstance<SavableIntAsset>();
        savable.name = "Temp Wave";
        savable.Value = 7;
        data.SetLastGameWaveIndexBySavable(savable);
        Assert.Equal((0, 7), (TempGameData.currentLevelIndex, TempGameData.lastGameWaveIndex));
    }
}
