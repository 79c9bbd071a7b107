/*
 * Swaps the clip setting on a target AudioClipPlaySettingPlayer between a man and a woman version
 * to match the player's PlayerGenreSetting. Awake finds that setting under Player.Instance,
 * applies the current genre once and subscribes to the genre change events. OnDestroy removes
 * those listeners.
 */
using UnityEngine;

/// <summary>
/// 根据人物性别更换audiosetting
/// </summary>
public class AudioClipSettingChangeByGenre : MonoBehaviour
    {
    public AudioClipPlaySetting manAudioSettingVersion;
    public AudioClipPlaySetting womanAudioSettingVersion;
    private PlayerGenreSetting myGenreSetting;
    [Space]
    [Header("目标模块名称")] 
    public string targetName;
    public AudioClipPlaySettingPlayer targetAuduioClipPlaySetttingPlayer;

    void Awake()
    {
        myGenreSetting = Player.Instance.GetComponentInChildren<PlayerGenreSetting>();

        // The target must be resolved before the first swap, because both change methods write
        // straight into it.
        if (targetAuduioClipPlaySetttingPlayer == null)
            targetAuduioClipPlaySetttingPlayer=GetComponent<AudioClipPlaySettingPlayer>();

        // A genre that is neither man nor woman leaves the target's clip setting unchanged.
        if (myGenreSetting.MyGenre == PlayerGenreSetting.PlayerGenreType.man)
        {
            ChangeToManVersion();
        }
        if (myGenreSetting.MyGenre == PlayerGenreSetting.PlayerGenreType.woman)
        {
            ChangeToWomanVersion();
        }
        myGenreSetting.onSetToMan.AddListener(ChangeToManVersion);
        myGenreSetting.onSetToWoman.AddListener(ChangeToWomanVersion);

        // This fallback name is only filled in after the swap, and only when a target was found.
        if(string.IsNullOrEmpty(targetName)&&targetAuduioClipPlaySetttingPlayer!=null)
            targetName = targetAuduioClipPlaySetttingPlayer.gameObject.name;
    }

    void Start()
    {
        
    }

    void OnDestroy()
    {
        myGenreSetting.onSetToMan.RemoveListener(ChangeToManVersion);
        myGenreSetting.onSetToWoman.RemoveListener(ChangeToWomanVersion);
    }

    public void ChangeToManVersion()
    {
        targetAuduioClipPlaySetttingPlayer.clipSetting = manAudioSettingVersion;
    }
    public void ChangeToWomanVersion()
    {
        targetAuduioClipPlaySetttingPlayer.clipSetting = womanAudioSettingVersion;
    }
}
