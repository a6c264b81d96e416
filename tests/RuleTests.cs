/*
 * Checks game rules that come from the user object and the data managers: the soul-stone range of
 * each grade, how endless codes turn into levels and waves, upgrade prices and caps, and random
 * unit picks. Each test rebuilds the scene first. The random tests seed Unity's generator, so
 * their many draws repeat the same way on every run.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void SoulStoneOfBreakdownSpansTheWholeRangeOfItsGrade()
    {
        Scene.Start();
        Random.InitState(3);
        UserInfo user = Scene.User;
        foreach (string grade in new[] { "Normal", "Unique", "Artifact" })
        {
            int min = user.GetMinSoulStone(grade), max = user.GetMaxSoulStone(grade);
            Assert.True(min > 0 && max > min);
            HashSet<int> seen = new HashSet<int>();
            // With 20000 seeded draws both bounds are expected to turn up, so the Contains checks
            // below show that the range is inclusive at both ends.
            for (int i = 0; i < 20000; i++)
            {
                int n = user.GetSoulStone(grade);
                Assert.InRange(n, min, max);
                seen.Add(n);
            }
            Assert.Contains(min, seen);
            Assert.Contains(max, seen);
        }
        // The grades' ranges must not overlap: every Normal amount is below every Unique one, and
        // every Unique amount is below every Artifact one.
        Assert.True(user.GetMaxSoulStone("Normal") < user.GetMinSoulStone("Unique"));
        Assert.True(user.GetMaxSoulStone("Unique") < user.GetMinSoulStone("Artifact"));
    }

    [Fact]
    public void EndlessCodesMapToLevelsAndWavesAtBothEnds()
    {
        Scene.Start();
        UserInfo user = Scene.User;
        // These four points fit fifty codes per level; for example, 750 gives (750 - 1) / 50 + 1 =
        // 15.
        Assert.Equal(1, user.GetUserEndlessBattleLevel(1));
        Assert.Equal(1, user.GetUserEndlessBattleLevel(50));
        Assert.Equal(2, user.GetUserEndlessBattleLevel(51));
        Assert.Equal(15, user.GetUserEndlessBattleLevel(750));
        // Every code in the range must lead to level data and to a wave, reached through that
        // level's mission code, with at least one monster.
        for (int code = 1; code <= 750; code++)
        {
            int level = user.GetUserEndlessBattleLevel(code);
            Assert.NotNull(jAssetBundleMng.MngInfinityLevelData.GetLevelInfo(level));
            Assert.NotEmpty(jAssetBundleMng.MngInfinityWaveData.Get(user.GetMissionFCode(level)).MonsterCodeList);
        }
    }

    [Fact]
    public void UpgradePriceRisesWithLevelAndStopsAtTheGradeCap()
    {
        Scene.Start();
        jUgradeDataMng upgrade = jAssetBundleMng.MngUgradeData;
        foreach (string grade in new[] { "Normal", "Unique", "Artifact" })
        {
            int cap = COMMON.GetGradeMaxLevel(grade);
            Assert.True(upgrade.GetConsumptionAmount(grade, 2) > upgrade.GetConsumptionAmount(grade, 1));
            // The grade name with Gold appended is a separate price key, and here it is only
            // checked to be positive.
            Assert.True(upgrade.GetConsumptionAmount(grade + "Gold", 1) > 0);
            // The cap is the first level that can no longer be upgraded, while one level below it
            // still can be.
            Assert.False(upgrade.IsUnAbleUpgrade(grade, cap - 1));
            Assert.True(upgrade.IsUnAbleUpgrade(grade, cap));
        }
        Assert.Equal(150, upgrade.GetConsumptionAmount("Normal", 1));
        Assert.Equal(750, upgrade.GetConsumptionAmount("NormalGold", 1));
        Assert.True(COMMON.GetGradeMaxLevel("Normal") < COMMON.GetGradeMaxLevel("Artifact"));
    }

    [Fact]
    public void RandomUnitCodeIsAlwaysOfTheAskedGradeAndReachesEachUnit()
    {
        Scene.Start();
        Random.InitState(9);
        foreach (string grade in new[] { "Normal", "Unique", "Artifact" })
        {
            HashSet<int> seen = new HashSet<int>();
            for (int i = 0; i < 200; i++)
            {
                int code = jAssetBundleMng.MngMonsterData.GetRandomMonsterCode(grade);
                Assert.Equal(grade, jAssetBundleMng.MngMonsterData.Get(code).Grade);
                seen.Add(code);
            }
            // The 200 draws per grade must stay inside the grade and must also have hit every unit
            // of that grade in the data list.
            Assert.Equal(jAssetBundleMng.MngMonsterData.DataList.FindAll(d => d.Grade == grade).Count, seen.Count);
        }
    }
}
