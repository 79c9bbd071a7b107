/*
 * Reparses the JSON on each call and returns the key's entry for the system language.
 */
using LitJson;
using UnityEngine;

public class LocalizationTextsAsset : ScriptableObject
{
    public string json;

    public string GetLocalizedTextStringByKey(string key) =>
        (string)JsonMapper.ToObject(json)[key][Application.systemLanguage.ToString()];
}
