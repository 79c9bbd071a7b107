/*
 * Shows a localized subtitle for the current level. After displayTime seconds, it fills the Text
 * component from the asset picked by level index. It then transitions in, waits duration seconds
 * and transitions out.
 */
using UnityEngine;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SubtitleDisplayer : MonoBehaviour 
{
    public List<LocalizationTextsAsset> textsAssetByLevelIndexes;
    public LocalizedText text;

    public string key = "cs";
    public float displayTime = 10.0f;
    public float duration = 8.0f;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(displayTime);
        DisplayTextOfKeyForCurrentLevel();
        yield return StartCoroutine(GetComponent<TransitionManager>().TransitionInCoroutine());
        yield return new WaitForSeconds(duration);
        GetComponent<TransitionManager>().autoActivate = true;
        GetComponent<TransitionManager>().TransitionOut();
    }

    void DisplayTextOfKeyForCurrentLevel()
    {
        LocalizationTextsAsset subtitleTextAsset = null;
        if (textsAssetByLevelIndexes.Count > 0)
        {
            int currentLevelIndex = TempGameData.currentLevelIndex;
            // Out-of-range indices use the nearest asset: with 3 assets, index 5 uses the last one
            // and index -1 uses the first.
            currentLevelIndex = Mathf.Clamp(currentLevelIndex, 0, textsAssetByLevelIndexes.Count - 1);
            subtitleTextAsset = textsAssetByLevelIndexes[currentLevelIndex];
        }

        // With an empty list or a null entry, the Text is set to an empty string.
        string text = string.Empty;
        if (subtitleTextAsset != null)
        {
            text = subtitleTextAsset.GetLocalizedTextStringByKey(key);
        }
        else
        {
            Debug.LogWarning("textsAsset is null!");
        }

        GetComponent<Text>().text = text;
    }
}
