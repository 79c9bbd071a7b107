using UnityEngine;
using LM;


/// <summary>
/// attach this mb to Damageable component is receiving Damage
/// Player receiving Damage left, adding force to player right
/// Player receiving Damage right, adding force to player left
/// </summary>
public class PlanarDirDamageTorque : PlanarDirDamageReactor
{

    // a rigidbody for test
    public Rigidbody targetRigidbody;

    /// <summary>
    /// Eveluate with distanceToDamageRay
    /// apply forceByDistanceToDamageRay * DamageApplyInfo.Amount 
    /// </summary>
    [SingleLineLabel]
    public AnimationCurve
    torqueByDistanceToDamageRay =
    new AnimationCurve(new Keyframe(0, 0f), new Keyframe(1f, 60)){ };

    /// <summary>
    /// forceMode when applying force
    /// </summary>
    public ForceMode forceMode = ForceMode.VelocityChange;

    /// <summary>
    /// on Planar Dir Damage Applied is send on SendMessage from Damagable
    /// </summary>
    /// <param name="applyDamageInfo"></param>
    /// <param name="distanceToDamageRay"></param>
    /// <param name="rightsideToDamageRay"></param>
    protected override void OnPlanarDirDamageApplied(Life.ApplyDamageInfo applyDamageInfo, float distanceToDamageRay, bool rightsideToDamageRay)
    {
        // Example: the default curve at distance 0.5 gives 30, and amount 2 makes the torque 60.
        var torque = torqueByDistanceToDamageRay.Evaluate(distanceToDamageRay);
        torque *= applyDamageInfo.amount;

        if (torque != 0)
        {
            // Spins around the plane's up axis, and the sign follows the side of the damage ray.
            var dir = rightsideToDamageRay ? WorldPlaneUp : -WorldPlaneUp;
            // With the default VelocityChange, angular velocity changes directly, regardless of
            // mass.
            targetRigidbody.AddTorque(dir * torque, forceMode);
        }

    }


}
