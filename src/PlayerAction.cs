/*
 * Charge state shared by player actions; only subclasses set it, and InverseChargeProgress exposes
 * the serialized flag.
 */
using UnityEngine;

public class PlayerAction : MonoBehaviour
{
    public bool inverseChargeProgress;

    public bool IsCharging { get; protected set; }
    public float ChargeDirection { get; protected set; }
    public float ChargeProgress { get; protected set; }
    public bool InverseChargeProgress => inverseChargeProgress;
}
