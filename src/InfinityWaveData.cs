/*
 * A wave entry keyed by FCode, with its ban list and monster codes; PopupMissionEnemy reads the
 * codes.
 */
using System.Collections.Generic;

[System.Serializable]
public class InfinityWaveData
{
    public int FCode;
    public InfinityWaveBan InfinityWaveBan = new InfinityWaveBan();
    public List<int> MonsterCodeList = new List<int>();
}
