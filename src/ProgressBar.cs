/*
 * Shows progress as the fill amount of the required Image, read and written directly.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ProgressBar : MonoBehaviour
{
    public float CurrentProgress
    {
        get => GetComponent<Image>().fillAmount;
        set => GetComponent<Image>().fillAmount = value;
    }
}
