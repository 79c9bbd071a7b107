using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiAudioUgcTests : StandInTest
{
    [Fact]
    public void TheSleepinessBarFollowsSleepinessInvertedWhenAsked()
    {
        Load("Level1");
        Player.Instance.Sleeper.sleepness.Value = 30;
        Run(0.05f);
        // Sleepiness 30 shows as 0.3 after one frame.
        Assert.Equal(0.3f, Scenes.sleepinessBar.CurrentProgress);
        Scenes.sleepinessBar.GetComponent<PlayerSleeperProgressDisplayer>().invert = true;
        Run(0.05f);
        // Inverted, the bar shows 1 - 0.3. The tolerance absorbs float rounding.
        Assert.Equal(0.7f, Scenes.sleepinessBar.CurrentProgress, 0.0001f);
    }

    [Fact]
    public void ADropOfSleepinessSpawnsATrackingDamageNumberAndARiseNone()
    {
        Load("Level1");
        Make(out PlayerSleepnessDamageNumberSpawner spawner).transform.position = new Vector3(5, 5, 5);
        // The prefab is made inactive with a TextDisplayer and a MapPositionToRectTransform, so
        // spawned copies carry both.
        spawner.damageNumberPrefab = Make(out TextDisplayer _);
        spawner.damageNumberPrefab.SetActive(false);
        spawner.damageNumberPrefab.AddComponent<MapPositionToRectTransform>();
        Run(0.05f);
        // The rise of 20 spawns nothing. The drop of 15 spawns one number reading "15".
        Player.Instance.Sleeper.sleepness.Value += 20;
        Player.Instance.Sleeper.sleepness.Value -= 15;
        // The walker moves after the drop but before the frame runs. The matching screen position
        // shows the number tracks the walker each frame, not only where it spawned.
        Player.Instance.Walker.transform.position = new Vector3(1, 2, 10);
        Run(0.05f);
        // Single also shows the copy is a child of the spawner.
        var number = Assert.Single(spawner.GetComponentsInChildren<TextDisplayer>());
        Assert.Equal("15", number.Text);
        Assert.Equal(Camera.main.WorldToScreenPoint(new Vector3(1, 2, 10)), number.transform.position);
    }

    static AudioClipPlaySettingPlayer MakeClipPlayer(string clipName)
    {
        Make(out AudioClipPlaySettingPlayer player).SetActive(false);
        player.clipSetting = ScriptableObject.CreateInstance<AudioClipPlaySetting>();
        // A 100-sample, single-channel, 44100 Hz clip that is not streamed, named so that the log
        // shows which clip played.
        player.clipSetting.clip = AudioClip.Create(clipName, 100, 1, 44100, false);
        return player;
    }

    [Fact]
    public void TheGenreSwitchSwapsTheClipSetting()
    {
        Load("Level1");
        AudioClipPlaySettingPlayer player = MakeClipPlayer("Voice");
        var change = player.gameObject.AddComponent<AudioClipSettingChangeByGenre>();
        change.manAudioSettingVersion = ScriptableObject.CreateInstance<AudioClipPlaySetting>();
        change.womanAudioSettingVersion = ScriptableObject.CreateInstance<AudioClipPlaySetting>();
        player.gameObject.SetActive(true);
        // The man version is applied on activation. Setting the genre to woman swaps the setting
        // at once, without running a frame.
        Assert.Same(change.manAudioSettingVersion, player.clipSetting);
        Player.Instance.GenreSetting.MyGenre = PlayerGenreSetting.PlayerGenreType.woman;
        Assert.Same(change.womanAudioSettingVersion, player.clipSetting);
    }

    [Fact]
    public void PlayAtPlaysTheIndexedPlayersClip()
    {
        Make(out AnimatorAudioClipSettingsPlayer animator);
        animator.players = new List<AudioClipPlaySettingPlayer> { MakeClipPlayer("Step"), MakeClipPlayer("Jump") };
        animator.PlayAt(1);
        // With no scene loaded, the log holds only this line. It shows that index 1 picks the
        // second player's clip at volume 1.
        Assert.Equal(new[] { "Log: PlayOneShot Jump (UnityEngine.AudioClip) at volume 1" }, log);
    }

    [Fact]
    public void ASouvenirsTitleAndTextReachTheListeners()
    {
        Make(out PlayerSouvenirDisplayer displayer);
        string shown = "";
        displayer.onDisplayTitle.AddListener(title => shown += title + ": ");
        displayer.onDisplayText.AddListener(text => shown += text);
        displayer.UpdateDisplay(new PlayerSouvenirs.Souvenir { title = "Pen", text = "A gift" });
        // The title listener runs before the text listener.
        Assert.Equal("Pen: A gift", shown);
    }

    [Fact]
    public void TheLevelsSubtitleAppearsAfterItsDelayFadesInAndOutAndEndsInactive()
    {
        TempGameData.currentLevelIndex = 5;
        GameObject gameObject = Make(out Text text);
        gameObject.SetActive(false);
        gameObject.AddComponent<TransitionManager>().duration = 0.5f;
        CanvasGroup group = gameObject.GetComponent<CanvasGroup>();
        group.alpha = 0;
        var subtitles = gameObject.AddComponent<SubtitleDisplayer>();
        subtitles.displayTime = subtitles.duration = 1;
        // Only one texts asset is listed while the level index is 5, yet the text below still
        // comes from it. The JSON maps "cs" to a per-system-language entry.
        subtitles.textsAssetByLevelIndexes.Add(ScriptableObject.CreateInstance<LocalizationTextsAsset>());
        subtitles.textsAssetByLevelIndexes[0].json = "{\"cs\": {\"" + Application.systemLanguage + "\": \"Good night\"}}";
        gameObject.SetActive(true);
        Run(1);
        // At 1 s the text is still empty. By 1.55 s it is shown at full alpha after the 0.5 s
        // fade.
        Assert.Equal("", text.text);
        Run(0.55f);
        Assert.Equal(("Good night", 1f), (text.text, group.alpha));
        // 1.6 s later the group has faded to 0 and the object has deactivated itself.
        Run(1.6f);
        Assert.Equal((0f, false), (group.alpha, gameObject.activeSelf));
    }

    [Fact]
    public void TheSwitchConditionsAnswerFromTempGameDataAndTheGenre()
    {
        Load("Level1");
        TempGameData.currentLevelIndex = 2;
        TempGameData.lastGameWaveIndex = 4;
        Make(out SwitchConditionCurrentLevelIndex level);
        Make(out SwitchConditionLastGameWaveIndex wave);
        Make(out SwitchConditionPlayerGenre genre);
        level.levelIndex = 2;
        genre.genre = PlayerGenreSetting.PlayerGenreType.woman;
        // Only the level condition holds at first. Raising the wave index to 5 and switching the
        // genre to woman makes the other two hold.
        Assert.Equal((true, false, false), (level.HasMetCondition, wave.HasMetCondition, genre.HasMetCondition));
        TempGameData.lastGameWaveIndex = 5;
        Player.Instance.GenreSetting.MyGenre = PlayerGenreSetting.PlayerGenreType.woman;
        Assert.Equal((true, true), (wave.HasMetCondition, genre.HasMetCondition));
    }

    [Fact]
    public void TheUgcStoragePathIsBuiltFromTheShippedSettings()
    {
        string documents = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        Assert.Equal(Path.Combine(documents, "Ugc", "Textures"), UgcLocalStorageSettings.Instance.SystemLocalStoragePath);
    }

    [Fact]
    public void AUgcTextureIsReadWrittenLoadedBackAndDeleted()
    {
        // A fresh temporary folder keeps the test's files apart. It is deleted at the end.
        string folder = Directory.CreateTempSubdirectory().FullName;
        string png = Path.Combine(folder, "skin.png"), jpg = Path.Combine(folder, "skin copy.jpg");
        File.WriteAllBytes(png, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAABCAIAAAB7QOjdAAAADUlEQVR4nGP4zwAE/wEHAAH/4iOeWQAAAABJRU5ErkJggg=="));
        var texture = new UgcTexture();
        int changes = 0;
        texture.TextureChanged += changed => changes++;
        // Reading a missing file must not log an error or exception, or the base class fails the
        // test.
        texture.ReadFromFile(Path.Combine(folder, "missing.png"));
        texture.ReadFromFile(png);
        Texture2D read = texture.Texture;
        texture.WriteToFile(jpg);
        // One frame is run before reading the file back. The first two bytes checked are the JPEG
        // start-of-image marker.
        Run(0.05f);
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(jpg)[..2]);
        texture.LoadFromFile(jpg);
        // Loading from the file produces a new texture object with the same 2 by 1 size.
        Run(0.1f);
        Assert.NotSame(read, texture.Texture);
        Assert.Equal((2, 1), (texture.Texture.width, texture.Texture.height));
        texture.DeleteTexture();
        // Deleting destroys the current texture and the earlier one, so both compare equal to
        // null. TextureChanged was raised three times in all.
        Assert.True(texture.Texture == null && read == null);
        Assert.Equal(3, changes);
        Directory.Delete(folder, true);
    }
}
