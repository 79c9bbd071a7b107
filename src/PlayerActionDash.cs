/*
 * While player 0 holds Dash, ChargeProgress rises by deltaTime/chargeTime each frame up to 1 (one
 * second when chargeTime is 1) and ChargeDirection follows the horizontal axis; releasing resets
 * all three.
 */
using UnityEngine;
using Rewired;

public class PlayerActionDash : PlayerAction
{
    public float chargeTime = 1;

    void Update()
    {
        Rewired.Player input = ReInput.players.GetPlayer(0);
        if (input.GetButton("Dash"))
        {
            IsCharging = true;
            ChargeProgress = Mathf.Clamp01(ChargeProgress + Time.deltaTime / chargeTime);
            ChargeDirection = input.GetAxis("Move Horizontal");
        }
        else
        {
            IsCharging = false;
            ChargeProgress = 0;
            ChargeDirection = 0;
        }
    }
}
