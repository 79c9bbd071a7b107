/*
 * Adds sleepiness at a constant rate in whole points, carrying the fraction between frames;
 * progress is the points over maxSleepness, clamped to 0..1.
 */
using UnityEngine;

public class PlayerSleeper : MonoBehaviour
{
    public IntBehaviour sleepness;
    public int maxSleepness = 100;
    public float constantSleepnessPerSecond = 1;
    public float constantSleepnessScale = 1;

    public float ConstantSleepnessPerSecond => constantSleepnessPerSecond * constantSleepnessScale;

    public float SleepinessProgress => Mathf.Clamp01((float)sleepness.Value / maxSleepness);

    void Update()
    {
        carried += ConstantSleepnessPerSecond * Time.deltaTime;
        // E.g. 5 per second at 1/60 s adds one point about every 12 frames.
        int whole = (int)carried;
        if (whole != 0)
        {
            carried -= whole;
            sleepness.Value += whole;
        }
    }

    float carried;
}
