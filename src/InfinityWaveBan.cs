/*
 * List of banned codes, empty by default.
 */
using System.Collections.Generic;

[System.Serializable]
public class InfinityWaveBan
{
    public List<int> BanCodeList = new List<int>();
}
