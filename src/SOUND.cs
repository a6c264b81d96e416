/*
 * Plays background music and sound effects through two AudioSources and keeps their mute flags and
 * volumes in PlayerPrefs. Instance returns the scene's SOUND object, or instantiates the Resources
 * prefab named SOUND when none exists. Awake keeps the first copy across scene loads and destroys
 * later ones. SOUNDPLAYER lazily finds or adds the effects source, and Init reapplies the stored
 * settings to both sources. Volumes are stored inverted, so an unset key reads 0 and means full
 * volume.
 */
using UnityEngine;

public class SOUND : MonoBehaviour {

    //BGM
    public AudioSource MusicPlayer;
    public AudioSource SoundPlayer;

    //-----------------------------------------------------------------------------
    static SOUND instance;
    /// <summary>
    /// Lookup order is the cached field, then any SOUND already in the scene, then a new copy made
    /// from the prefab.
    /// </summary>
    public static SOUND Instance
    {
        get
        {
            if (null == instance)
            {
                instance = GameObject.FindObjectOfType(typeof(SOUND)) as SOUND;
            }
            if (null == instance)
            {
                GameObject obj = GameObject.Instantiate(Resources.Load("SOUND")) as GameObject;
                obj.name = "SoundManager";
                instance = obj.GetComponent<SOUND>();
            }
            return instance;
        }
    }
    //-----------------------------------------------------------------------------
    void Awake()
    {
        // The first SOUND to wake becomes the singleton. A later copy, such as one brought in by a
        // newly loaded scene, destroys its whole GameObject and skips Init.
        if (instance == null)
        {
            instance = GetComponent<SOUND>();
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        Init();
    }
    //-----------------------------------------------------------------------------
    AudioSource SOUNDPLAYER
    {
        get
        {
            // Falls back from the field to the AudioSource on an object named Camera, then to a
            // new AudioSource on this object. Init runs after the field is set, so its own
            // SOUNDPLAYER calls take the non-null path and do not recurse.
            if (null == SoundPlayer)
            {
                GameObject gobj = GameObject.Find("Camera");
                if (gobj != null)
                {
                    SoundPlayer = gobj.GetComponent<AudioSource>();
                }
                if (null == SoundPlayer)
                {
                    SoundPlayer = this.gameObject.AddComponent<AudioSource>();
                }
                Init();
            }
            return SoundPlayer;
        }
    }
    //-----------------------------------------------------------------------------
    void Start()
    {
    }
    //-----------------------------------------------------------------------------
    public void Init()
    {
        //여기서 Music off setting --> soundManager 에서 처리
        if (PlayerPrefs.GetInt("BK_MUSIC_MUTE") == 1)
        {
            // MusicPlayer must be assigned before this runs. Unlike the effects source, it has no
            // fallback.
            MusicPlayer.volume = 0.0f;
        }
        else
        {
            //===========================
            //볼륨설정은 반대로 되므로 (값이 크면 --> 작게 들림)
            //1에서 빼준다.
            //값은 0 (꺼짐) ~ 1 (소리 100%) 로 설정된다.
            MusicPlayer.volume = 1.0f - PlayerPrefs.GetFloat("BK_MUSIC_VOLUME");
            //===========================
        }

        //여기서 Sound off setting
        if (PlayerPrefs.GetInt("BK_SOUND_MUTE") == 1)
        {
            SOUNDPLAYER.volume = 0.0f;
        }
        else
        {
            //===========================
            //볼륨설정은 반대로 되므로 (값이 크면 --> 작게 들림)
            //1에서 빼준다.
            //값은 0 (꺼짐) ~ 1 (소리 100%) 로 설정된다.
            SOUNDPLAYER.volume = 1.0f - PlayerPrefs.GetFloat("BK_SOUND_VOLUME");
            //===========================
        }
    }
    //-----------------------------------------------------------------------------
    //BGM ON/OFF Setting
    //-----------------------------------------------------------------------------
    public void MusicOn()
    {
        PlayerPrefs.SetInt("BK_MUSIC_MUTE", 0);
        // Restores the stored level, not full volume: with BK_MUSIC_VOLUME at 0.4 the source plays
        // at 0.6.
        MusicPlayer.volume = 1.0f - PlayerPrefs.GetFloat("BK_MUSIC_VOLUME");
    }
    //-----------------------------------------------------------------------------
    public void SoundOn()
    {
        PlayerPrefs.SetInt("BK_SOUND_MUTE", 0);
        SOUNDPLAYER.volume = 1.0f - PlayerPrefs.GetFloat("BK_SOUND_VOLUME");
    }
    //-----------------------------------------------------------------------------
    public void MusicOff()
    {
        // Only the mute flag is saved. The stored level is left alone so MusicOn can restore it.
        MusicPlayer.volume = 0;
        PlayerPrefs.SetInt("BK_MUSIC_MUTE", 1);
    }
    //-----------------------------------------------------------------------------
    public void SoundOff()
    {
        SOUNDPLAYER.volume = 0;
        PlayerPrefs.SetInt("BK_SOUND_MUTE", 1);
    }
    //-----------------------------------------------------------------------------
    public void MusicToggle()
    {
        // Any flag value other than 1, including an unset key, counts as unmuted, so the first
        // toggle mutes.
        if (PlayerPrefs.GetInt("BK_MUSIC_MUTE") == 1)
        {
            MusicOn();
        }
        else
        {
            MusicOff();
        }
    }
    //-----------------------------------------------------------------------------
    public void SoundToggle()
    {
        if (PlayerPrefs.GetInt("BK_SOUND_MUTE") == 1)
        {
            SoundOn();
        }
        else
        {
            SoundOff();
        }
    }
    //-----------------------------------------------------------------------------
    public bool IsMusicMute()
    {
        if (PlayerPrefs.GetInt("BK_MUSIC_MUTE") == 1)
        {
            return true;
        }

        return false;
    }
    //-----------------------------------------------------------------------------
    public bool IsSoundMute()
    {
        if (PlayerPrefs.GetInt("BK_SOUND_MUTE") == 1)
        {
            return true;
        }

        return false;
    }
    //-----------------------------------------------------------------------------
    //BGM Volume Setting
    //-----------------------------------------------------------------------------
    public void SetMusicVolume(float fVolume)
    {
        // Takes the audible level from 0 to 1 and stores its inverse: 0.25 is saved as 0.75, which
        // Init later turns back into 0.25.
        MusicPlayer.volume = fVolume;
        PlayerPrefs.SetFloat("BK_MUSIC_VOLUME", 1.0f - fVolume);
    }
    //-----------------------------------------------------------------------------
    public void SetSoundVolume(float fVolume)
    {
        SOUNDPLAYER.volume = fVolume;
        PlayerPrefs.SetFloat("BK_SOUND_VOLUME", 1.0f - fVolume);
    }
    //-----------------------------------------------------------------------------
    //-----------------------------------------------------------------------------
    //BGM 배경 음악은 한개만 플레이 한다.
    //-----------------------------------------------------------------------------
    public AudioClip PlayBGM(AudioClip BGM, bool bLoop = true)
    {
        // Returns the clip that was set before the swap so a caller can restore it. A null BGM
        // instead stops the music and returns null, leaving the old clip in place.
        AudioClip Temp = MusicPlayer.clip;

        if (null == BGM)
        {
            MusicPlayer.Stop();
            return null;
        }

        MusicPlayer.clip = BGM;
        MusicPlayer.loop = bLoop;

        MusicPlayer.Play();

        return Temp;
    }
    //-----------------------------------------------------------------------------
    public void StopBGM()
    {
        MusicPlayer.Stop();
    }
    //-----------------------------------------------------------------------------
    //이펙트 효과음은 여러개 플레이 할 수 있다.
    //-----------------------------------------------------------------------------
	public void OneShotSound(AudioClip EffSound, float TempPitch=1.0f)
    {
        if (null == EffSound)
        {
            return;
        }

        // PlayOneShot lets effects overlap on one source, but pitch is a property of that shared
        // source.
        SOUNDPLAYER.pitch = TempPitch;
        SOUNDPLAYER.loop = false;
        SOUNDPLAYER.PlayOneShot( EffSound );
    }
    //-----------------------------------------------------------------------------
    public void LoopSound(AudioClip EffSound, float TempPitch=1.0f)
    {
        if (null == EffSound)
        {
            return;
        }

        SOUNDPLAYER.pitch = TempPitch;
        // Replaces whatever clip the effects source was looping, so only one looped effect plays
        // at a time until something stops the source.
        SOUNDPLAYER.loop = true;

        SOUNDPLAYER.clip = EffSound;
        SOUNDPLAYER.Play();
    }
    //-----------------------------------------------------------------------------
    public void OneShotVoice(params string[] strName)
    {
        // Picks one name at random from the arguments, so at least one is needed. A name with no
        // clip under Resources/Sound/Voice yields null, which OneShotSound ignores.
        int Counter = Random.Range(0, strName.Length);
        string FullName = strName[Counter];
        OneShotSound(Resources.Load("Sound/Voice/" + FullName) as AudioClip);
    }
    //-----------------------------------------------------------------------------
}
