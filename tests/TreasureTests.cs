/*
 * Tests the treasure grid of eight rows: buying spends treasure points, raises the row's level,
 * updates its labels and saves, while capped or unaffordable rows refuse. Row(i) returns the
 * TreasureItem of the i-th grid child.
 */
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

public class TreasureTests
{
    static TreasureItem Row(int i)
    {
        return Host.Find("TreasureGridObj").transform.GetChild(i).GetComponent<TreasureItem>();
    }

    [Fact]
    public void BuyingSpendsPointsRaisesTheLevelAndSavesThenTooFewPointsAreRefused()
    {
        Scene.Start();
        UserInfo user = Scene.User;
        user.UserDatas.GoogleID = "treasure-buy";
        Assert.Equal(8, Host.Find("TreasureGridObj").transform.childCount);

        Host.Send("TreasureItem", "ClickBuyBtn");
        TreasureItem crown = Row(0);
        // The points drop from 3000 to 2900, so level 1 cost 100; the button then shows 150, the
        // price of the next level.
        Assert.Equal(2900, user.UserHaveProperty.UserTreasurePoint);
        Assert.Equal("2900", crown.LabelTreasurePoint.text);
        Assert.Equal("LV. 1", crown.LabelTreasureLevel.text);
        Assert.Equal("2.00", crown.LabelTreasureAmount.text);
        Assert.Equal("150", crown.LabelBtnTreasure.text);
        Assert.True(crown.transform.Find("TreasureUpEffect") != null);
        // The level-up effect is a temporary child of the row, removed within 31 frames.
        PlayerLoop.Step(31);
        Assert.True(crown.transform.Find("TreasureUpEffect") == null);
        UserHaveTreasure saved = JsonMapper.ToObject<UserHaveTreasure>(ServerTests.Row("UserInfo", "GoogleID", "treasure-buy")["UserHaveTreasure"].S);
        Assert.Equal(1, saved.KingsCrownLv);

        // While a server call is out the click does nothing.
        user.ServerState = UserInfo.SERVERSTATE.SERVERTIME;
        Host.Send("TreasureItem", "ClickBuyBtn");
        Assert.Equal(1, user.UserHaveTreasure.KingsCrownLv);
        Assert.Null(Scene.Notice());

        user.ServerState = UserInfo.SERVERSTATE.DONE;
        // 149 is one point short of the 150 shown on the button, so the buy is refused and nothing
        // is spent.
        user.UserHaveProperty.UserTreasurePoint = 149;
        Host.Send("TreasureItem", "ClickBuyBtn");
        Assert.Equal(Scene.Text("NotEnoughTreasures"), Scene.Notice());
        Assert.Equal(149, user.UserHaveProperty.UserTreasurePoint);
        Assert.Equal(1, user.UserHaveTreasure.KingsCrownLv);
    }

    [Fact]
    public void RingOfSunRaisesTheCostAndCappedRowsLoseTheirButton()
    {
        // The player with Frozen Heart already at its cap of 100.
        string file = Path.Combine(Path.GetTempPath(), "treasure-capped.json");
        // A copy of the player file with the level replaced is built as a new scene and stepped
        // the same number of start frames as Scene.Start.
        File.WriteAllText(file, File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "player.json")).Replace("\"FrozenHeartLv\": 0", "\"FrozenHeartLv\": 100"));
        MenuScene.Build(file);
        PlayerLoop.Step(MenuScene.StartFrames);
        UserInfo user = Scene.User;
        // The capped row, the last one, starts without its buy button, while row 6 keeps it.
        Assert.False(Row(7).BtnBuyObj.activeSelf);
        Assert.True(Row(6).BtnBuyObj.activeSelf);

        // One Ring of Sun level raises the cost limit to 42 in both the user data and the wave
        // menu, and spends 1000 of the 3000 points.
        Row(4).ClickBuyBtn();
        Assert.Equal(42, user.UserDatas.PossibleCost);
        Assert.Equal(42, Scene.Wave.TotalCost);
        Assert.Equal(2000, user.UserHaveProperty.UserTreasurePoint);

        // The purchase that reaches level 10 hides the button; a further click only gets MaxLevel.
        user.UserHaveTreasure.RingOfSunLv = 9;
        user.UserHaveProperty.UserTreasurePoint = 10000;
        // Going from level 9 to 10 spends all 10000 points, lifts the total cost to 60 and hides
        // the button; the click after that only shows MaxLevel.
        Row(4).ClickBuyBtn();
        Assert.Equal(60, Scene.Wave.TotalCost);
        Assert.False(Row(4).BtnBuyObj.activeSelf);
        Row(4).ClickBuyBtn();
        Assert.Equal(Scene.Text("MaxLevel"), Scene.Notice());
        Assert.Equal(0, user.UserHaveProperty.UserTreasurePoint);
        Assert.Equal(10, user.UserHaveTreasure.RingOfSunLv);
    }
}
