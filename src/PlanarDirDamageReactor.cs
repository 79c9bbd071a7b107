/*
 * Receives OnApplyDamage and passes subclasses the target's distance from the damage ray and the
 * side it lies on, both measured in the plane whose normal is WorldPlaneUp.
 */
using UnityEngine;
using LM;

public abstract class PlanarDirDamageReactor : MonoBehaviour
{
    public Vector3 worldPlaneUp = Vector3.up;

    public Vector3 WorldPlaneUp => worldPlaneUp;

    void OnApplyDamage(Life.ApplyDamageInfo info)
    {
        Vector3 toTarget = Vector3.ProjectOnPlane(transform.position - info.origin, WorldPlaneUp);
        Vector3 rayDir = Vector3.ProjectOnPlane(info.direction, WorldPlaneUp).normalized;
        // E.g. up (0,1,0) and ray (0,0,1) give the cross (1,0,0), so a target 2 units along x
        // gives side 2, reported as right.
        float side = Vector3.Dot(toTarget, Vector3.Cross(WorldPlaneUp, rayDir));
        OnPlanarDirDamageApplied(info, Mathf.Abs(side), side > 0);
    }

    protected abstract void OnPlanarDirDamageApplied(Life.ApplyDamageInfo applyDamageInfo, float distanceToDamageRay, bool rightsideToDamageRay);
}
