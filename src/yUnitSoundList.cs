using UnityEngine;

/// <summary>
/// Holds a unit's sound clips. Only Appear is played here, once when the unit starts.
/// </summary>
public class yUnitSoundList : MonoBehaviour {

    public AudioClip Appear;
    public AudioClip Hit;
    public AudioClip Damage;
    public AudioClip Skill;
    public AudioClip Dead;

    public AudioClip Fire;



	// Use this for initialization
	void Start () {
        if( Appear != null )
        {
            SOUND.Instance.OneShotSound(Appear);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
