/*
 * Scene singleton exposing the saved last wave number and a label of the active scene's name and
 * that number, e.g. "Level1 3".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameWavesStorage : SingletonMonoBehaviour<GameWavesStorage>
{
    public SavableIntAsset LastGameWaveSaver => lastGameWaveSaver;

    public int AnalyticsCurrentWaveLevelIndex => LastGameWaveSaver.Value;

    public string AnalyticsCurrentWaveLevelName =>
        string.Format("{0} {1}", SceneManager.GetActiveScene().name, AnalyticsCurrentWaveLevelIndex);

    [SerializeField]
    SavableIntAsset lastGameWaveSaver;
}
