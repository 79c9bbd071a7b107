/*
 * Each frame copies the player's sleepiness progress into a progress bar, optionally inverted so
 * that 0.25 shows as 0.75.
 */
using UnityEngine;

public class PlayerSleeperProgressDisplayer : MonoBehaviour
{
    public ProgressBar progressBar;
    public bool invert;

    void Update()
    {
        float progress = Player.Instance.Sleeper.SleepinessProgress;
        if (invert)
        {
            progress = 1.0f - progress;
        }
        progressBar.CurrentProgress = progress;
    }
}
