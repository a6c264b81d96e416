/*
 * Returns a monster's stats at its level: it finds the base row by ability code and builds a new
 * object from it, leaving the table row unchanged.
 */
using System.Collections.Generic;

public class jMonsterAbilityDataMng : jDataMng
{
    public List<MonsterAbilityData> DataList = new List<MonsterAbilityData>();

    public MonsterAbilityData Get(int abilityCode, HaveMonster haveMon)
    {
        MonsterAbilityData data = DataList.Find(d => d.AbilityCode == abilityCode);
        // Level 1 adds nothing. With HP 100 and HPUp 10, level 4 gives 100 + 10 × 3 = 130; SP and
        // MoveSpeed do not grow with level.
        int growth = haveMon.MonsterLv - 1;

        MonsterAbilityData ability = new MonsterAbilityData();
        ability.AbilityCode = data.AbilityCode;
        ability.HP = data.HP + data.HPUp * growth;
        ability.AP = data.AP + data.APUp * growth;
        ability.SP = data.SP;
        ability.MoveSpeed = data.MoveSpeed;
        ability.HPUp = data.HPUp;
        ability.APUp = data.APUp;

        return ability;
    }
}
