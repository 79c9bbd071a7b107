using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// put this on Animator, receive animation event to play SFX on indexed player
/// </summary>
public class AnimatorAudioClipSettingsPlayer : MonoBehaviour
{
    public List<AudioClipPlaySettingPlayer>players;

    /// <summary>
    /// The index comes from the animation event and must lie within players.
    /// </summary>
    public void PlayAt(int index)
    {
        players[index].PlayOneShot();
    }
}
