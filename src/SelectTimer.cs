/*
 * Panel for a timer card: shows its length, and closing it goes through the wave settings menu.
 */
using UnityEngine;

public class SelectTimer : MonoBehaviour
{
    public yWaveSettingMenu WaveManager;
    public UILabel LabelTime;

    public void SelectTimerSet(MonsterData data, HaveMonster haveMon)
    {
        // The card's level is shown as its length in seconds, e.g. level 5 shows "5 sec.".
        LabelTime.text = haveMon.MonsterLv.ToString() + " sec.";
    }

    public void OnClose()
    {
        WaveManager.OnWaveInputState(null, null, false, false);
    }
}
