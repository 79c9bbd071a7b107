using UnityEngine;

/// <summary>
/// make paricle by player's sleeper's sleepness
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class ParticleByPlayerSleeper : MonoBehaviour
{
    private PlayerSleeper sleeper;
    /// <summary>
    ///get emission by sleepProgress's 0 to 1
    /// </summary>
    public AnimationCurve emissionBySleepProgress =
        new AnimationCurve(new Keyframe(0.5f, 0), new Keyframe(1f, 2)) {};

    /// <summary>
    ///sps is increased by sleepness adding
    ///sps is decreased by sleepness minusing
    /// get emission  at sps's 0 to maxers
    /// </summary>
    public AnimationCurve emissionByConstantSps =
        new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 2), new Keyframe(2f, 8))
    {};


    public AnimationCurve burstBySleepnessChangeValue =
        new AnimationCurve(new Keyframe(0f, 0), new Keyframe(1f, 10)) {};


    void OnEnable()
    {
        // Resolved on each enable, and OnDisable removes this same subscription.
        sleeper = GetComponentInParent<Player>().Sleeper;
        sleeper.sleepness.ValueChanged += HandleSleepnessValueChanged;
    }

    void OnDisable()
    {
        sleeper.sleepness.ValueChanged -= HandleSleepnessValueChanged;
    }

    void HandleSleepnessValueChanged(IntBehaviour source, int amount)
    {
        // Example: a change of 1 bursts 10 particles, while the default curve gives 0 for amounts
        // at or below 0, so nothing is emitted.
        var burstCount = Mathf.RoundToInt(burstBySleepnessChangeValue.Evaluate(amount));
        if (burstCount > 0)
        {
            var particle = GetComponent<ParticleSystem>();
            particle.Emit(burstCount);
        }
    }


    // Update is called once per frame
    void Update()
    {
        var particle = GetComponent<ParticleSystem>();

        var emission = particle.emission;
        // The rate is the sum of both curves, reset every frame. Example: progress 1 and sps 0.5
        // give 2 + 2 = 4 per second. Below progress 0.5 only the sps curve adds anything.
        var rate = emissionBySleepProgress.Evaluate(sleeper.SleepinessProgress);
        rate += emissionByConstantSps.Evaluate(sleeper.ConstantSleepnessPerSecond);
        emission.rateOverTimeMultiplier = rate;
    }
}
