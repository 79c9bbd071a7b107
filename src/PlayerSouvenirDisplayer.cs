/*
 * Forwards a souvenir's title and text to two string events, so any display of them is wired on
 * those events.
 */
using UnityEngine;
using rennobex.extensionOut;
using rennobex.extensionOut.table;

/// <summary>
/// Player souvenir displayer.
/// </summary>
public class PlayerSouvenirDisplayer : ContentDisplayerChildBehavior<PlayerSouvenirs.Souvenir>
{
    public UnityEventString onDisplayTitle;
    public UnityEventString onDisplayText;

    public override void UpdateDisplay(PlayerSouvenirs.Souvenir souvenir)
    {
        onDisplayTitle.Invoke(souvenir.title);
        onDisplayText.Invoke(souvenir.text);
    }
}
