/*
 * Loads slot 0 from save_slot_0.json in the persistent data folder on first access and reuses that
 * slot afterwards.
 */
using System.IO;
using UnityEngine;

public static class SaveSlotsStorage
{
    public static SaveSlot ActiveSaveSlot
    {
        get
        {
            if (activeSaveSlot == null)
            {
                activeSaveSlot = SaveSlot.Load(Path.Combine(Application.persistentDataPath, "save_slot_0.json"));
            }
            return activeSaveSlot;
        }
    }

    static SaveSlot activeSaveSlot;
}
