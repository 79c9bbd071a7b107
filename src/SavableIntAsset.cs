/*
 * An int kept in the active save slot under the asset's name; a missing key reads as 0.
 */
using UnityEngine;

public class SavableIntAsset : ScriptableObject
{
    public int Value
    {
        get => SaveSlotsStorage.ActiveSaveSlot.GetInt(name);
        set => SaveSlotsStorage.ActiveSaveSlot.SetInt(name, value);
    }

    public void Delete() => SaveSlotsStorage.ActiveSaveSlot.DeleteKey(name);
}
