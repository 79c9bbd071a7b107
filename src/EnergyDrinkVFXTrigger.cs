/*
 * Forwards ActiveVFXTrigger to the PlayerEnergyDrinkVFX under the player. The lookup happens in
 * Start, so calls made before Start have no target.
 */
using UnityEngine;

public class EnergyDrinkVFXTrigger : MonoBehaviour
{
    private PlayerEnergyDrinkVFX myPlayerEnergyVFX;

    void Start()
    {
        myPlayerEnergyVFX = Player.Instance.gameObject.GetComponentInChildren<PlayerEnergyDrinkVFX>();

     
    }

    void Update()
    {

    }

    public void ActiveVFXTrigger()
    {
        myPlayerEnergyVFX.ActiveVFXCmdGroup();
    }
}
