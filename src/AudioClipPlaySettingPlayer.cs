/*
 * Plays the setting's clip once on this object's AudioSource, at the setting's volume.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioClipPlaySettingPlayer : MonoBehaviour
{
    public AudioClipPlaySetting clipSetting;

    public void PlayOneShot() => GetComponent<AudioSource>().PlayOneShot(clipSetting.clip, clipSetting.volume);
}
