/*
 * Starts a random background track for the current battle kind and plays fixed battle effects
 * through the SOUND singleton. Start reapplies the stored audio settings first. It then reads
 * DB.Instance.USER.UserBattleKind to choose the Dungeon, EndlessBattle or PVP clip array.
 */
using UnityEngine;

public class yBGMList : MonoBehaviour {

    public enum PLAYEFFECTSOUND
    {
        BATTLESTART,
        LOSE,
        WIN,
        UNITAPPEAR,
        UNITENTER,
    }

    public AudioClip[] Dungeon;
    public AudioClip[] EndlessBattle;
    public AudioClip[] PVP;

    public AudioClip[] PlayEffectSounds;

    // Use this for initialization
    void Start () {
        SOUND.Instance.Init();
        StartBGM();
    }
    void StartBGM()
    {
        // An empty array for the matching kind returns without touching the music, so whatever was
        // already playing continues.
        if(DB.Instance.USER.UserBattleKind == BATTLEKIND.DUNGEON)
        {
            if (Dungeon.Length == 0)
                return;
            SOUND.Instance.PlayBGM(Dungeon[Random.Range(0, Dungeon.Length)]);
        }
        if (DB.Instance.USER.UserBattleKind == BATTLEKIND.INFINITYBATTLE)
        {
            if (EndlessBattle.Length == 0)
                return;
            SOUND.Instance.PlayBGM(EndlessBattle[Random.Range(0, EndlessBattle.Length)]);
        }
        if (DB.Instance.USER.UserBattleKind == BATTLEKIND.PVP)
        {
            if (PVP.Length == 0)
                return;
            SOUND.Instance.PlayBGM(PVP[Random.Range(0, PVP.Length)]);
        }
    }
    public void PlaySound(PLAYEFFECTSOUND ps)
    {
        AudioClip clip = null;
        // PlayEffectSounds must hold the clips in enum order, with at least five entries. An empty
        // slot leaves clip null and nothing plays.
        switch(ps)
        {
            case PLAYEFFECTSOUND.BATTLESTART:
                clip = PlayEffectSounds[0];
                break;
            case PLAYEFFECTSOUND.LOSE:
                clip = PlayEffectSounds[1];
                break;
            case PLAYEFFECTSOUND.WIN:
                clip = PlayEffectSounds[2];
                break;
            case PLAYEFFECTSOUND.UNITAPPEAR:
                clip = PlayEffectSounds[3];
                break;
            case PLAYEFFECTSOUND.UNITENTER:
                clip = PlayEffectSounds[4];
                break;
        }
        if( clip != null )
        {
            SOUND.Instance.OneShotSound(clip);
        }    
    }
}
