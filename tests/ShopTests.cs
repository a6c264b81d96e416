/*
 * Exercises the shop: random goods paid in diamonds, the Starter Package A purchase through each
 * device store, and a purchase carrying a receipt the store did not issue. Grants are checked in
 * the user object, in the menu labels and in the saved UserInfo row, which SavedDatas and
 * ServerTests.Row read back by GoogleID.
 */
using LitJson;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    static UserDatas SavedDatas(string id)
    {
        return JsonMapper.ToObject<UserDatas>(ServerTests.Row("UserInfo", "GoogleID", id)["UserDatas"].S);
    }

    [Fact]
    public void RandomGoodsAreBoughtWithDiamondsAndRefusedWithout()
    {
        Scene.Start();
        // Seeded so the random draws below repeat on every run.
        Random.InitState(7);
        UserInfo user = Scene.User;
        user.UserDatas.GoogleID = "shop-random";
        int units = user.UserHaveMonsterList.MonsterList.Count;
        int icons = Scene.Wave.UnitInventoryGrid.transform.childCount;

        Host.Send("Shop", "GetShopRandom", "RandomHero");
        // The diamond label goes from 5000 to 2000, so the hero draw cost 3000.
        Assert.Equal("2000", Scene.Wave.LabelDiamond.text);
        Assert.Equal(units + 1, user.UserHaveMonsterList.MonsterList.Count);
        Assert.Equal(icons + 1, Scene.Wave.UnitInventoryGrid.transform.childCount);
        // The new unit is appended at the end, at the index of the old count.
        HaveMonster hero = user.UserHaveMonsterList.MonsterList[units];
        Assert.Contains(hero.MonsterRank, new[] { "S", "SS", "SSS" });
        // Its unique number begins with the GoogleID set above.
        Assert.Equal("shop-random11", hero.MonsterUniqueNum);
        PopupGetRandomUnit popup = Object.FindObjectOfType<PopupGetRandomUnit>();
        Assert.Equal(jAssetBundleMng.MngMonsterData.Get(hero.MonsterCode).MonsterName, popup.RandomHero.LabelName.text);
        Assert.Equal("ui_rank_" + hero.MonsterRank, popup.RandomHero.SpriteRank.spriteName);
        Host.Send("PopupGetRandomUnit", "ClickOk");
        PlayerLoop.Step();
        Assert.Null(Object.FindObjectOfType<PopupGetRandomUnit>());

        Host.Send("Shop", "GetShopRandom", "RandomGold");
        // The gold won is the new total minus the 50000 the player starts with.
        int gold = user.UserHaveProperty.UserGold - 50000;
        Assert.InRange(gold, 100000, 500000);
        Assert.Equal(user.UserHaveProperty.UserGold.ToString(), Scene.Wave.LabelGold.text);
        Assert.Equal("You got " + gold + " Gold!", Scene.Notice());
        // The saved row already shows 500 diamonds, so the gold draw cost 1500 and was saved
        // before the notice was closed.
        Assert.Equal(500, JsonMapper.ToObject<UserHaveProperty>(ServerTests.Row("UserInfo", "GoogleID", "shop-random")["UserHaveProperty"].S).UserDiamond);
        Host.Send("PopupCommonNotice", "ClickOk");
        PlayerLoop.Step();

        // 500 diamonds left: the 1000-diamond treasure is refused and nothing changes.
        Host.Send("Shop", "GetShopRandom", "RandomTreasure");
        Assert.Equal(Scene.Text("NotDiamonds"), Scene.Notice());
        Assert.Equal(500, user.UserHaveProperty.UserDiamond);
        // Treasure points stay at their starting 3000 because the refused purchase changed
        // nothing.
        Assert.Equal(3000, user.UserHaveProperty.UserTreasurePoint);
    }

    [Fact]
    public void RefusedPurchaseGrantsNothingInEitherStore()
    {
        Scene.Start();
        UserInfo user = Scene.User;
        user.UserDatas.GoogleID = "shop-unpaid";
        // The same confirm-then-refuse path runs once with each store selected.
        foreach (int store in new[] { (int)DEVICESTORE.GOOGLE, (int)DEVICESTORE.ONESTORE })
        {
            DB.Instance.CurrentStore = store;
            Host.Send("Shop", "StartBuyStarterPackageA");
            Assert.Equal("Buy Starter Package A for $2.99?", Object.FindObjectOfType<PopupCommonNotice2>().LabelDescript.text);
            // Yes with no payment behind it closes the confirm popup and leaves gold, boxes and
            // the sold flag as they were, and it shows no notice.
            Host.Send("PopupCommonNotice2", "ClickYes");
            PlayerLoop.Step();
            Assert.Null(Object.FindObjectOfType<PopupCommonNotice2>());
            Assert.Equal(50000, user.UserHaveProperty.UserGold);
            Assert.Equal(0, user.UserHaveRewardBoxCnt.UniqueBoxCnt);
            Assert.Equal("", user.UserDatas.SaledStarterPackageA);
            Assert.Null(Scene.Notice());
        }
    }

    [Fact]
    public void PaidStarterPackAGrantsMarksSoldOutSavesAndThanks()
    {
        Scene.Start();
        UserInfo user = Scene.User;
        user.UserDatas.GoogleID = "shop-paid";
        int units = user.UserHaveMonsterList.MonsterList.Count;

        // Here the next purchase is paid, so ClickYes leads to the grants asserted below: gold
        // from 50000 to 100000, soul stone from 20000 to 70000, ten Unique boxes and an SSS
        // Defender.
        FakeStore.PayNextPurchase();
        Host.Send("Shop", "StartBuyStarterPackageA");
        Host.Send("PopupCommonNotice2", "ClickYes");
        Assert.Equal(100000, user.UserHaveProperty.UserGold);
        Assert.Equal("70000", Scene.Wave.LabelSoulStone.text);
        Assert.Equal("10", GameObject.Find("RewardBox3").GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text);
        Assert.Equal("ui_btn_open10", Object.FindObjectOfType<RewardBoxSettingMenu>().RewardBoxBtn[2].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName);
        HaveMonster unit = user.UserHaveMonsterList.MonsterList[units];
        Assert.Equal((int)UNITCODE.DEFENDER, unit.MonsterCode);
        Assert.Equal("SSS", unit.MonsterRank);
        // The sold-out image is shown, and the sold flag is saved in the UserInfo row as well as
        // in memory.
        Assert.True(Host.Find("SoldOutImgObjStarterA").activeSelf);
        Assert.Equal("YesSaled2", SavedDatas("shop-paid").SaledStarterPackageA);
        Assert.Equal(Scene.Text("PurchaseOk"), Scene.Notice());
        Assert.Equal(UserInfo.SERVERSTATE.DONE, user.ServerState);
        PlayerLoop.Step();

        // Sold out: no confirm popup any more.
        Host.Send("Shop", "StartBuyStarterPackageA");
        Assert.Null(Object.FindObjectOfType<PopupCommonNotice2>());
    }

    [Fact]
    public void ReceiptTheStoreDidNotIssueIsRefused()
    {
        Scene.Start();
        Scene.User.UserDatas.GoogleID = "shop-forged";
        // The Product is built directly with its own receipt string and handed to ProcessPurchase
        // without going through the store. The purchase is refused, nothing is granted and no
        // UserInfo row is written for this GoogleID.
        Product forged = new Product(new ProductDefinition("starterpack_a", "starterpack_a", ProductType.Consumable), "forged-receipt");
        Object.FindObjectOfType<ShopSettingMenu>().ProcessPurchase(new PurchaseEventArgs(forged));
        Assert.Equal(Scene.Text("PurchaceFail"), Scene.Notice());
        Assert.Equal(50000, Scene.User.UserHaveProperty.UserGold);
        Assert.Equal("", Scene.User.UserDatas.SaledStarterPackageA);
        // A missing row may come back as null or as an empty Item, and both pass.
        Assert.Empty(ServerTests.Row("UserInfo", "GoogleID", "shop-forged") ?? new System.Collections.Generic.Dictionary<string, Amazon.DynamoDBv2.Model.AttributeValue>());
    }
}
