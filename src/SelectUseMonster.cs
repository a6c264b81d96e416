/*
 * Fills the unit panel for one owned monster: rank, level, stats at its level, gold and soul-stone
 * cost of the next upgrade, and whether the release-all button is lit. SelectMonsterIconSet stores
 * the monster's data first. The upgrade and close calls then go to the wave settings menu, and the
 * upgrade acts on this panel's icon.
 */
using UnityEngine;

public class SelectUseMonster : MonoBehaviour
{
    public yWaveSettingMenu WaveManager;

    public HaveMonster SelectHaveMonsterData;
    public MonsterData SelectMonsterData;
    public SelectUseIcon SelectIcon;
    public UISprite SpriteBtnReleaseAll;

    public void SelectMonsterIconSet(MonsterData data, HaveMonster haveMon)
    {
        SelectMonsterData = data;
        SelectHaveMonsterData = haveMon;

        SelectIcon.MyLevelLabel.text = "LV" + haveMon.MonsterLv.ToString();
        SelectIcon.MyRankLabel.text = haveMon.MonsterRank;

        // Ranks S, SS and SSS get a green label, and every other rank gets a white one.
        if (haveMon.MonsterRank == "S" || haveMon.MonsterRank == "SS" || haveMon.MonsterRank == "SSS")
            SelectIcon.MyRankLabel.color = new Color(0.38f, 1f, 0f);
        else
            SelectIcon.MyRankLabel.color = new Color(1f, 1f, 1f);

        SelectIcon.MyRankSprite.spriteName = COMMON.RankImgName(haveMon.MonsterRank);

        // Stats come from the ability row at the monster's ability code plus one, grown by its
        // level (see jMonsterAbilityDataMng.Get); HP and AP are cut to whole numbers for display.
        MonsterAbilityData AbilityData = jAssetBundleMng.MngMonsterAbilityData.Get(data.AbilityCode + 1, haveMon);
        SelectIcon.LabelHP.text = ((int)AbilityData.HP).ToString();
        SelectIcon.LabelAP.text = ((int)AbilityData.AP).ToString();
        SelectIcon.LabelSP.text = AbilityData.SP.ToString();
        SelectIcon.LabelMoveSpeed.text = AbilityData.MoveSpeed.ToString();

        // Both costs use the current level. The gold row is keyed by the grade followed by "Gold",
        // and the soul-stone row by the grade alone.
        SelectIcon.LabelUpGold.text = jAssetBundleMng.MngUgradeData.GetConsumptionAmount(data.Grade + "Gold", haveMon.MonsterLv).ToString();
        SelectIcon.LabelUpSoulStone.text = jAssetBundleMng.MngUgradeData.GetConsumptionAmount(data.Grade, haveMon.MonsterLv).ToString();

        // Release-all is lit only while the unit sits in some deck.
        bool isInDeck = false;

        // Checks each of the three wave decks, indices 0 to 2, for this monster's unique number.
        for (int i = 0; i < 3; ++i)
        {
            if (WaveManager.FindUnitInWaveDeck(i, haveMon.MonsterUniqueNum) == true)
                isInDeck = true;
        }

        SpriteBtnReleaseAll.spriteName = isInDeck == true ? "UI_BTN_plus02" : "UI_BTN_plus03";
    }

    public void OnUpgrade()
    {
        WaveManager.UpradeMonster(SelectIcon.gameObject);
    }

    public void OnClose()
    {
        WaveManager.OnWaveInputState(null, null, false, false);
    }
}
