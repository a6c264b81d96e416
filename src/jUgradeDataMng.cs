using System.Collections.Generic;

public class jUgradeDataMng : jDataMng
{
    public List<UpgradeData> DataList = new List<UpgradeData>();

    // The price of going from level lv to lv + 1; the type is a grade (soul stones) or a grade + "Gold".
    public int GetConsumptionAmount(string upgradeType, int lv)
    {
        UpgradeData data = DataList.Find(d => d.UpgradeType == upgradeType);

        return data.BaseAmount + data.LevelAmount * lv;
    }

    public bool IsUnAbleUpgrade(string grade, int lv)
    {
        return lv >= COMMON.GetGradeMaxLevel(grade);
    }
}
