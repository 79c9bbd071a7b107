using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Ugc local storage settings.
/// </summary>
public class UgcLocalStorageSettings : ScriptableObject
{
    /// <summary>
    /// Gets the instance.
    /// </summary>
    public static UgcLocalStorageSettings Instance
    {
        get
        {
            if (instance == null)
            {
                // Loaded lazily from the Resources asset "ugc_local_storage_settings".
                // Resources.Load returns null when the asset is absent, so the load is retried on
                // every access until the asset exists.
                instance = Resources.Load<UgcLocalStorageSettings>("ugc_local_storage_settings");
            }
            return instance;
        }
    }

    /// <summary>
    /// Gets the system local storage path.
    /// </summary>
    public string SystemLocalStoragePath
    {
        get
        {
            string path = Environment.GetFolderPath(rootFolder);
            // The setting uses backslashes as separators. Each segment is joined with Path.Combine
            // so the result uses the platform separator. For example, "A\B" under the root folder
            // gives root/A/B.
            string[] folders = localStoragePath.Split('\\');
            foreach (string folder in folders)
            {
                path = Path.Combine(path, folder);
            }
            return path;
        }
    }

    /// <summary>
    /// The instance.
    /// </summary>
    static UgcLocalStorageSettings instance;

    [SerializeField]
    System.Environment.SpecialFolder rootFolder = Environment.SpecialFolder.MyDocuments;

    [SerializeField]
    string localStoragePath = string.Empty;
}
