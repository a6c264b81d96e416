/*
 * Covers the sound manager, timed label and sight effects, the cross-promotion list, coupon file
 * output, secured preference storage and small popups, each test starting from a fresh
 * Scene.Start. Effects is the Camera's AudioSource, which the manager uses for one-shot and
 * looping effects. StepUntil waits frame by frame for a condition. Assertions read PlayerPrefs
 * keys, AudioSource fields and the recorded oneShots list rather than audible output. Several
 * tests depend on frame counts advanced by PlayerLoop.Step.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MiscTests
{
    /// <summary>
    /// Looked up again on every read, so it always reflects the Camera object as it currently
    /// stands.
    /// </summary>
    static AudioSource Effects { get { return Host.Find("Camera").GetComponent<AudioSource>(); } }

    /// <summary>
    /// Checks done before each step, up to 100 frames, then asserts it, so a wait that never
    /// finishes fails instead of hanging.
    /// </summary>
    static void StepUntil(System.Func<bool> done)
    {
        for (int i = 0; i < 100 && !done(); i++) PlayerLoop.Step();
        Assert.True(done());
    }

    [Fact]
    public void SoundSwitchesStoresVolumesAndPlays()
    {
        Scene.Start();
        Host.Send("BGMList", "SetActive", "True");
        PlayerLoop.Step();
        AudioSource music = SOUND.Instance.MusicPlayer;

        Host.Send("SoundManager", "MusicOff");
        Assert.Equal(0f, music.volume);
        Assert.True((bool)Host.Send("SoundManager", "IsMusicMute"));
        // Stored volume keys hold one minus the level: music set to 0.25 writes 0.75, and effects
        // set to 0.4 write 0.6.
        Host.Send("SoundManager", "SetMusicVolume", "0.25");
        Assert.Equal(0.75f, PlayerPrefs.GetFloat("BK_MUSIC_VOLUME"));
        // Leaving mute applies the 0.25 that was set while muted.
        Host.Send("SoundManager", "MusicToggle");
        Assert.False((bool)Host.Send("SoundManager", "IsMusicMute"));
        Assert.Equal(0.25f, music.volume);

        Host.Send("SoundManager", "SoundToggle");
        Assert.Equal(0f, Effects.volume);
        Assert.True((bool)Host.Send("SoundManager", "IsSoundMute"));
        Host.Send("SoundManager", "SetSoundVolume", "0.4");
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("BK_SOUND_VOLUME"), 5);
        Host.Send("SoundManager", "SoundOn");
        Assert.Equal(0.4f, Effects.volume, 5);

        AudioClip first = music.clip, next = AudioClip.Create("Next", 1, 1, 44100, false);
        // PlayBGM returns the clip it replaces; false plays the new clip once without looping. A
        // null clip returns null and stops the music.
        Assert.Same(first, SOUND.Instance.PlayBGM(next, false));
        Assert.True(music.isPlaying && !music.loop && music.clip == next);
        Assert.Null(SOUND.Instance.PlayBGM(null));
        Assert.False(music.isPlaying);
        SOUND.Instance.PlayBGM(next);
        Host.Send("SoundManager", "StopBGM");
        Assert.False(music.isPlaying);

        // OneShotSound sets the effect pitch and leaves loop off. LoopSound resets pitch to 1 and
        // plays the clip as a looping clip, and only the one-shot is recorded in oneShots.
        SOUND.Instance.OneShotSound(next, 1.5f);
        Assert.True(Effects.pitch == 1.5f && !Effects.loop);
        SOUND.Instance.LoopSound(first);
        Assert.True(Effects.pitch == 1f && Effects.loop && Effects.isPlaying && Effects.clip == first);
        Assert.Equal(new[] { next }, Effects.oneShots);
    }

    /// <summary>
    /// The assertion runs inside Awake, so the test fails if Instance is null at that moment.
    /// </summary>
    class ReadsSoundInAwake : MonoBehaviour { void Awake() { Assert.NotNull(SOUND.Instance); } }

    [Fact]
    public void SoundManagerMakesItsOwnSourceAndKeepsItselfWhenReadEarly()
    {
        Scene.Start();
        // A Camera with no audio source: the manager plays effects from a source of its own.
        Object.DestroyImmediate(SOUND.Instance.gameObject);
        Object.DestroyImmediate(Effects);
        SOUND.Instance.OneShotSound(AudioClip.Create("Hit", 1, 1, 44100, false));
        Assert.Equal("Hit", SOUND.Instance.GetComponent<AudioSource>().oneShots[0].name);

        // Another script's Awake reads SOUND.Instance before the manager's own Awake has run.
        Object.DestroyImmediate(SOUND.Instance.gameObject);
        GameObject early = new GameObject("EarlySound");
        // Built inactive so both components are attached before either Awake runs. The manager
        // added here must stay alive and be the instance, not a second copy made by the early
        // read.
        early.SetActive(false);
        early.AddComponent<ReadsSoundInAwake>();
        SOUND sound = early.AddComponent<SOUND>();
        sound.MusicPlayer = early.AddComponent<AudioSource>();
        early.SetActive(true);
        PlayerLoop.Step();
        Assert.True(sound != null);
        Assert.Same(sound, SOUND.Instance);
    }

    [Fact]
    public void MuteAndVolumeAreReadAtInit()
    {
        Scene.Start();
        // Preferences are written before BGMList is activated so that init reads them. Music mute
        // forces volume 0, and a stored sound value of 0.3 gives effects 0.7.
        PlayerPrefs.SetInt("BK_MUSIC_MUTE", 1);
        PlayerPrefs.SetFloat("BK_SOUND_VOLUME", 0.3f);
        Host.Send("BGMList", "SetActive", "True");
        PlayerLoop.Step();
        Assert.Equal(0f, SOUND.Instance.MusicPlayer.volume);
        Assert.Equal(0.7f, Effects.volume, 5);

        PlayerPrefs.SetInt("BK_MUSIC_MUTE", 0);
        PlayerPrefs.SetFloat("BK_MUSIC_VOLUME", 0.4f);
        PlayerPrefs.SetInt("BK_SOUND_MUTE", 1);
        // Init reads the preferences again: a stored music value of 0.4 gives volume 0.6, and
        // sound mute gives 0.
        Host.Send("SoundManager", "Init");
        Assert.Equal(0.6f, SOUND.Instance.MusicPlayer.volume, 5);
        Assert.Equal(0f, Effects.volume);
    }

    [Fact]
    public void BgmOfTheBattleKindAndEffectAndUnitSounds()
    {
        Scene.Start();
        // The fixed seed makes the random choice of music repeatable. The infinity battle kind
        // picks an EndlessBGM clip, played on loop.
        Random.InitState(3);
        Scene.User.UserBattleKind = BATTLEKIND.INFINITYBATTLE;
        Host.Send("BGMList", "SetActive", "True");
        PlayerLoop.Step();
        Assert.StartsWith("EndlessBGM", SOUND.Instance.MusicPlayer.clip.name);
        Assert.True(SOUND.Instance.MusicPlayer.isPlaying && SOUND.Instance.MusicPlayer.loop);
        foreach (string effect in new[] { "BATTLESTART", "LOSE", "WIN", "UNITAPPEAR", "UNITENTER" })
            Host.Send("BGMList", "PlaySound", effect);
        Host.Send("UnitSound", "SetActive", "True");
        PlayerLoop.Step();
        // The five effect names map in order to Effect0 to Effect4, and activating UnitSound adds
        // one Appear one-shot.
        Assert.Equal(new[] { "Effect0", "Effect1", "Effect2", "Effect3", "Effect4", "Appear" }, Effects.oneShots.Select(c => c.name));
    }

    [Fact]
    public void RewardLabelsDropIntoPlaceInTurn()
    {
        Scene.Start();
        TestReward reward = Host.Find("TestReward").GetComponent<TestReward>();
        Transform type = reward.LabelRewardType.transform, amount = reward.LabelReward.transform;
        // Positions are set before activation so the script takes them as the spots the labels
        // drop into.
        type.localPosition = new Vector3(0, 40, 0);
        amount.localPosition = new Vector3(0, -20, 0);
        Host.Send("TestReward", "SetActive", "True");
        Assert.False(type.gameObject.activeSelf || amount.gameObject.activeSelf);
        // On enable both labels hide and rise 15 above their spots, so 40 becomes 55.
        Assert.Equal(55f, type.localPosition.y);

        // Closed and opened again during the wait: the labels are lifted from their layout spots.
        PlayerLoop.Step(30);
        // Enabling again mid-wait must lift from the stored spots, not from the raised ones: -20
        // becomes -5, and 55 stays 55 rather than 70.
        Host.Send("TestReward", "SetActive", "False");
        Host.Send("TestReward", "SetActive", "True");
        Assert.Equal(55f, type.localPosition.y);
        Assert.Equal(-5f, amount.localPosition.y);

        PlayerLoop.Step(58);
        Assert.False(type.gameObject.activeSelf);
        // The type label appears at scale 2 and shrinks toward 1 while falling from 55 to 40. Its
        // drop sound plays when it lands.
        StepUntil(() => type.gameObject.activeSelf);
        Assert.Equal(2f, type.localScale.x);
        PlayerLoop.Step(3);
        Assert.InRange(type.localScale.x, 1.01f, 1.99f);
        Assert.InRange(type.localPosition.y, 40.01f, 54.99f);
        StepUntil(() => Effects.oneShots.Count == 1);
        Assert.Equal(40f, type.localPosition.y, 4);
        Assert.Equal(Vector3.one, type.localScale);
        Assert.False(amount.gameObject.activeSelf);

        // The amount label waits more than 27 frames after the first landing before its own drop.
        PlayerLoop.Step(27);
        Assert.False(amount.gameObject.activeSelf);
        StepUntil(() => Effects.oneShots.Count == 2);
        Assert.Equal(-20f, amount.localPosition.y, 4);
        Assert.Equal(Vector3.one, amount.localScale);
        Assert.All(Effects.oneShots, c => Assert.Equal("DropText", c.name));
    }

    [Fact]
    public void ObstacleOnTheLineHidesForAWhileAndOneOffItStays()
    {
        Scene.Start();
        Host.Send("VisibleTest", "SetActive", "True");
        PlayerLoop.Step();
        Renderer on = Host.Find("VisibleTest/Obstacle").GetComponent<Renderer>();
        // The obstacle on the sight line is hidden, while the one off the line keeps its renderer
        // on.
        Assert.False(on.enabled);
        Assert.True(Host.Find("VisibleTest/OffLine").GetComponent<Renderer>().enabled);

        // With the sight test stopped, the last 0.3 s (nine frames) runs out.
        Host.Find("VisibleTest").GetComponent<yVisibleTest>().enabled = false;
        // After eight frames the renderer is still off; two more frames pass the nine-frame hold
        // and it shows again.
        PlayerLoop.Step(8);
        Assert.False(on.enabled);
        PlayerLoop.Step(2);
        Assert.True(on.enabled);
    }

    [Fact]
    public void CrossShockListsAdsOnceTheirPictureIsThere()
    {
        Scene.Start();
        csCrossShock ads = DB.Instance.GetComponent<csCrossShock>();
        // An ad with no texture, inserted at index 1, holds back the list: after three frames only
        // the first ad has an item.
        ads.AdList.Insert(1, new csCrossShock.CrossShockAd { Name = "Late", Introduce = "Slow picture", AppKey = "late.key" });
        Host.Send("PopupCrossShock", "SetActive", "True");
        PlayerLoop.Step(3);
        Transform grid = Host.Find("CrossShockGridObj").transform;
        Assert.Equal(1, grid.childCount);

        Texture picture = new Texture2D(1, 1);
        // One frame after the texture is set, every ad has an item. The late item carries the ad's
        // name, key and texture and a reference back to the manager.
        ads.AdList[1].Texture = picture;
        PlayerLoop.Step();
        Assert.Equal(ads.AdList.Count, grid.childCount);
        CrossShockItem late = grid.GetChild(1).GetComponent<CrossShockItem>();
        Assert.Equal("Late", late.LabelCName.text);
        Assert.Equal("late.key", late.CrossShockAppKey);
        Assert.Same(picture, late.TextureIcon.mainTexture);
        Assert.Same(ads, late.MngCrossShock);

        // The test hook adds ten items. Closing the popup removes its object entirely.
        Host.Send("PopupCrossShock", "TestCreateCrossShockItem");
        Assert.Equal(ads.AdList.Count + 10, grid.childCount);
        Host.Send("PopupCrossShock", "ClosePopupCrossShock");
        PlayerLoop.Step();
        Assert.Null(Object.FindObjectOfType<PopupCrossShock>());
    }

    [Fact]
    public void CouponFileHoldsDistinctCodesAndIsNotOverwritten()
    {
        // A unique temp directory passed through GAME_DATA_PATH isolates the output. The finally
        // block clears the variable and deletes the directory even when an assertion fails.
        string dir = Path.Combine(Path.GetTempPath(), "cupons-" + System.Guid.NewGuid().ToString("N"));
        System.Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
        try
        {
            Scene.Start();
            CuponMachine machine = Host.Find("CuponMachine").GetComponent<CuponMachine>();
            Host.Send("CuponMachine", "LoadCupons");
            machine.Cupons[0].Max = 40;
            Host.Send("CuponMachine", "CreateCupons");
            string file = Path.Combine(dir, "Cupons", "ReservationTop10.csv");
            string[] codes = File.ReadAllLines(file);
            // Forty lines, all distinct, each 15 characters drawn from A–Z and 1–9, with zero
            // excluded.
            Assert.Equal(40, codes.Distinct().Count());
            Assert.All(codes, c => Assert.Matches("^[A-Z1-9]{15}$", c));

            Host.Send("CuponMachine", "LoadCupons");
            machine.Cupons[0].Max = 3;
            // A second run aimed at the existing file must throw IOException and leave the 40
            // codes unchanged.
            Assert.Throws<IOException>(() => Host.Send("CuponMachine", "CreateCupons"));
            Assert.Equal(codes, File.ReadAllLines(file));
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void SecuredValuesReadBackAndAreNotPlain()
    {
        Scene.Start();
        yPlayerPrefs.SetString("nick", "Commander");
        yPlayerPrefs.SetInt("gold", 1234);
        Assert.Equal("Commander", yPlayerPrefs.GetString("nick"));
        Assert.Equal(1234, yPlayerPrefs.GetInt("gold"));
        // yPlayerPrefs reads values back correctly, yet every raw PlayerPrefs key and value must
        // differ from the plain key and value.
        foreach (var stored in PlayerPrefs.All)
        {
            Assert.DoesNotContain(stored.Key, new[] { "nick", "gold" });
            Assert.DoesNotContain(stored.Value.ToString(), new[] { "Commander", "1234" });
        }

        yVar._String = "Commander";
        Assert.Equal("Commander", yVar._String);
        // The static field sstring is read through reflection to check that the form it holds does
        // not contain the plain text.
        string held = (string)typeof(yVar).GetField("sstring", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.DoesNotContain("Commander", held);
    }

    [Fact]
    public void SmallPopupsShowHideQuitAndButtonSends()
    {
        Scene.Start();
        // The default popup fills its content label after one frame and hides when clicked.
        Host.Send("PopupDefault", "SetActive", "True");
        PlayerLoop.Step();
        Assert.Equal("Welcome back, commander!", Host.Find("LabelPopupContent").GetComponent<UILabel>().text);
        Host.Send("PopupDefault", "OnClick");
        Assert.False(Host.Find("PopupDefault").activeSelf);

        Host.Send("PopupExit", "SetActive", "True");
        // BackToMenu hides the exit popup without quitting; only ExitGame requests a quit.
        Host.Send("PopupExit", "BackToMenu");
        Assert.False(Host.Find("PopupExit").activeSelf);
        Assert.False(Application.quitRequested);
        Host.Send("PopupExit", "ExitGame");
        Assert.True(Application.quitRequested);

        // The dungeon button sets the current wave number to 2.
        Host.Send("WaveMenu/BtnDungeon", "OnClick");
        Assert.Equal(2, Scene.User.UserCurrentSettingWaveNum);
    }
}
