/*
 * Keeps the current level index and the last game wave index in static fields, so the values
 * persist across scene loads. The instance properties clamp writes to 0 or more, but code that
 * writes the static fields directly skips that clamp.
 */
using UnityEngine;

/// <summary>
/// Temporary game data that persistent between scene switches.
/// </summary>
public class TempGameData : MonoBehaviour
{
    public int CurrentLevelIndex
    {
        get
        {
            return currentLevelIndex;
        }
        set
        {
            currentLevelIndex = Mathf.Max(value, 0);
        }
    }

    public int LastGameWaveIndex
    {
        get
        {
            return lastGameWaveIndex;
        }
        set
        {
            lastGameWaveIndex = Mathf.Max(value, 0);
        }
    }

    /// <summary>
    /// Copies a saved value through the clamping setter, so a saved -1 becomes 0.
    /// </summary>
    public void SetLastGameWaveIndexBySavable(SavableIntAsset savable)
    {
        LastGameWaveIndex = savable.Value;
    }

    public static int currentLevelIndex = 0;

    public static int lastGameWaveIndex = 0;
}
