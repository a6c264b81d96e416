/*
 * Saved list of every monster the user owns.
 */
using System.Collections.Generic;

[System.Serializable]
public class UserHaveMonsterList
{
    public List<HaveMonster> MonsterList = new List<HaveMonster>();
}
