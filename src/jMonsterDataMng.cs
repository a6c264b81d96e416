/*
 * Monster table: lookup by code and random pick within a grade.
 */
using System.Collections.Generic;
using UnityEngine;

public class jMonsterDataMng : jDataMng
{
    public List<MonsterData> DataList = new List<MonsterData>();

    public MonsterData Get(int code)
    {
        return DataList.Find(d => d.MonsterCode == code);
    }

    public int GetRandomMonsterCode(string grade)
    {
        List<MonsterData> gradeList = DataList.FindAll(d => d.Grade == grade);

        // The upper bound is exclusive, so any index can come up; a grade with no rows gives an
        // empty list and the indexing throws.
        return gradeList[Random.Range(0, gradeList.Count)].MonsterCode;
    }
}
