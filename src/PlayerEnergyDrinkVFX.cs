/*
 * Runs the effect command as a coroutine on this component.
 */
using UnityEngine;

public class PlayerEnergyDrinkVFX : MonoBehaviour
{
    public CoroutineCommandBehavior vfxCommand;

    public void ActiveVFXCmdGroup() => StartCoroutine(vfxCommand.ExecuteCoroutine());
}
