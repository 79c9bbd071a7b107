/*
 * Reads and writes the text of the required UI Text on this object.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class TextDisplayer : MonoBehaviour
{
    public string Text
    {
        get => GetComponent<UnityEngine.UI.Text>().text;
        set => GetComponent<UnityEngine.UI.Text>().text = value;
    }
}
