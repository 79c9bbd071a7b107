/*
 * Switches the game scene state by passing the enum member name as a string to the controller's
 * state machine.
 */
using UnityEngine;

/// <summary>
/// Game environment controller functions.
/// </summary>
public class GameSceneControllerFunctions : MonoBehaviour
{
    public void GotoState(string stateName)
    {
        var enumValues = EnumHelper.GetEnumValues(typeof(GameSceneController.StateTypes));
        foreach (GameSceneController.StateTypes stateType in enumValues)
        {
            // The comparison is exact and case-sensitive, and a name that matches no member
            // changes nothing.
            if (stateType.ToString() == stateName)
            {
                GameSceneController.Instance.FiniteStateMachine.GotoState(stateType);
                break;
            }
        }

    }
}
