using System.Collections;
using UnityEngine;
using LM;

/// <summary>
/// attach this mb to Damageable component is receiving Damage
/// Player receiving Damage left, adding force to player right
/// Player receiving Damage right, adding force to player left
/// </summary>
public class PlanarDirDamageSideForce : PlanarDirDamageReactor
{
    // a rigidbody for test
    public Rigidbody targetRigidbody;

    public enum ForceFadeOutByValueTypes
    {
        AngularVelocity,
        Velocity
    }

    public ForceFadeOutByValueTypes forceFadeOutBy;

    /// <summary>
    /// Eveluate with distanceToDamageRay
    /// apply forceByDistanceToDamageRay * DamageApplyInfo.Amount 
    /// </summary>
    [SingleLineLabel]
    public AnimationCurve
    forceByDistanceToDamageRay =
    new AnimationCurve(new Keyframe(0, 0f), new Keyframe(0.1f, 1), new Keyframe(0.3f, 3))
    { };

    /// <summary>
    /// forceMode when applying force
    /// </summary>
    public ForceMode forceMode = ForceMode.Acceleration;

    /// <summary>
    /// whent he targetRigidbody's current velocity(angularVelocity or velocity) is less then this value, strat force fading out
    /// </summary>
    public float forceOutValue = 0.1f;


    /// <summary>
    /// Reads the rigidbody's current angular speed or linear speed, picked by forceFadeOutBy; this
    /// is the value compared against forceOutValue.
    /// </summary>
    private float CurrentForceFadeOutValue
    {
        get
        {
            var value = forceOutValue;
            if (forceFadeOutBy == ForceFadeOutByValueTypes.AngularVelocity)
            {
                value = targetRigidbody.angularVelocity.magnitude;
            }
            else if (forceFadeOutBy == ForceFadeOutByValueTypes.Velocity)
            {
                value = targetRigidbody.velocity.magnitude;
            }

            return value;
        }
    }
    /// <summary>
    /// on Planar Dir Damage Applied is send on SendMessage from Damagable
    /// </summary>
    /// <param name="applyDamageInfo"></param>
    /// <param name="distanceToDamageRay"></param>
    /// <param name="rightsideToDamageRay"></param>
    protected override void OnPlanarDirDamageApplied(Life.ApplyDamageInfo applyDamageInfo, float distanceToDamageRay, bool rightsideToDamageRay)
    {
        // Example: with the default curve, a hit 0.1 from the damage ray with amount 5 gives 1 * 5
        // = 5.
        var sideAcceleration = forceByDistanceToDamageRay.Evaluate(distanceToDamageRay);
        sideAcceleration *= applyDamageInfo.amount;

        // A zero result, such as distance 0 on the default curve, starts no coroutine.
        if (sideAcceleration != 0)
        {
            StartCoroutine(ApplySideAcceleration(sideAcceleration, rightsideToDamageRay));
        }
    }



    /// <summary>
    /// Apply Acceleration
    /// </summary>
    /// <param name="startForce"></param>
    /// <param name="rightSide"></param>
    /// <returns></returns>
    IEnumerator ApplySideAcceleration(float startForce, bool rightSide)
    {
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        // The speed two physics steps after the hit is the full-strength reference; the scale
        // falls from 1 at this value to 0 at forceOutValue.
        var fadeOutValueStart = CurrentForceFadeOutValue;

        // Runs once per physics step until the speed drops to forceOutValue or below; if it
        // already starts there, no force is applied.
        while (CurrentForceFadeOutValue > forceOutValue)
        {
            var velocityOnPlane = Vector3.ProjectOnPlane(targetRigidbody.velocity, WorldPlaneUp);
            var planarVelocityRotation = Quaternion.LookRotation(velocityOnPlane, WorldPlaneUp);
            // The side direction is the planar velocity turned 90 degrees about up, to the right
            // or the left by rightSide.
            var planarSideRotation = planarVelocityRotation * (rightSide ? Quaternion.Euler(0, 90, 0) : Quaternion.Euler(0, -90, 0));
            var planarSideForce = planarSideRotation * Vector3.forward * startForce;

            // scale to fade out
            var forceScale = Mathf.InverseLerp(forceOutValue, fadeOutValueStart, CurrentForceFadeOutValue);

            // Example: with forceOutValue 0.1, a start of 2.1 and a current 1.1, forceScale is
            // 0.5. InverseLerp clamps, so speeds above the start still give 1.
            targetRigidbody.AddForce(planarSideForce * forceScale, forceMode);
            yield return new WaitForFixedUpdate();
        }

    }


}
