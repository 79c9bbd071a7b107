/*
 * Holds a clip and the volume scale used when playing it.
 */
using UnityEngine;

public class AudioClipPlaySetting : ScriptableObject
{
    public AudioClip clip;
    public float volume = 1;
}
