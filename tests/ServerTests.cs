/*
 * Drives the coupon popup, the user save and the endless ranking against the DynamoDB endpoint
 * named by the DYNAMODB_ENDPOINT environment variable, then reads the rows back to check what was
 * written. Row and PutCoupon call the tables directly, while UseCoupon and the popups go through
 * Host.Send and PlayerLoop.Step as a player would. Each test sets its own GoogleID, so the
 * UserInfo rows it writes and reads stay apart from other tests' rows.
 */
using System.Collections.Generic;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using Amazon.Runtime;
using LitJson;
using UnityEngine;
using Xunit;

public class ServerTests
{
    public static AmazonDynamoDBClient Client()
    {
        AmazonDynamoDBConfig config = new AmazonDynamoDBConfig { ServiceURL = System.Environment.GetEnvironmentVariable("DYNAMODB_ENDPOINT") };
        return new AmazonDynamoDBClient(new BasicAWSCredentials("test", "test"), config);
    }

    public static Dictionary<string, AttributeValue> Row(string table, string keyName, string key)
    {
        Dictionary<string, AttributeValue> k = new Dictionary<string, AttributeValue> { [keyName] = new AttributeValue { S = key } };
        // ConsistentRead makes a row saved just before visible to this read, and .Result blocks
        // until the read returns.
        return Client().GetItemAsync(new GetItemRequest { TableName = table, Key = k, ConsistentRead = true }).Result.Item;
    }

    static void PutCoupon(string code)
    {
        // Writes the coupon as unused and blocks on the call, so the row exists before the popup
        // looks it up.
        Client().PutItemAsync("Coupon", new Dictionary<string, AttributeValue>
        {
            ["CouponNum"] = new AttributeValue { S = code },
            ["CouponType"] = new AttributeValue { S = "ReservationTop10" },
            ["Used"] = new AttributeValue { BOOL = false },
        }).GetAwaiter().GetResult();
    }

    static void UseCoupon(string typed)
    {
        // A frame is stepped after opening the popup and again after the click, so what each step
        // starts has run before the test asserts.
        Host.Send("PopupCoupon", "SetActive", "True");
        PlayerLoop.Step();
        Host.Type("InputCouponNum", typed);
        Host.Send("PopupCoupon", "ClickBtnUseCoupon");
        PlayerLoop.Step();
    }

    [Fact]
    public void CouponGrantsOnceThenIsRefusedAsUsed()
    {
        Scene.Start();
        UserInfo user = Scene.User;
        user.UserDatas.GoogleID = "coupon-user";
        PutCoupon("ABCD-EFGH-1234-5678");
        // Counts are taken first, so the one granted unit shows as one more entry in both the list
        // and the inventory grid.
        int units = user.UserHaveMonsterList.MonsterList.Count;
        int icons = Scene.Wave.UnitInventoryGrid.transform.childCount;

        // Spaces are dropped and the 16 letters become the upper-case dashed code of the row.
        UseCoupon("abcd efgh12345678");
        // Each label is the starting amount plus the reward listed below: 50000 + 10000 gold,
        // 20000 + 5000 soul stone, 5000 + 100 diamonds and 3000 + 500 treasure points.
        Assert.Equal("60000", Scene.Wave.LabelGold.text);
        Assert.Equal("25000", Scene.Wave.LabelSoulStone.text);
        Assert.Equal("5100", Scene.Wave.LabelDiamond.text);
        Assert.Equal(3500, user.UserHaveProperty.UserTreasurePoint);
        Assert.Equal(units + 1, user.UserHaveMonsterList.MonsterList.Count);
        Assert.Equal(icons + 1, Scene.Wave.UnitInventoryGrid.transform.childCount);
        Assert.Equal("1", GameObject.Find("RewardBox3").GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text);
        Assert.Equal("ui_btn_open10", Object.FindObjectOfType<RewardBoxSettingMenu>().RewardBoxBtn[2].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName);
        Assert.Equal(UserInfo.SERVERSTATE.DONE, user.ServerState);
        Assert.False(Host.Find("PopupCoupon").activeSelf);
        PopupCouponSuccess success = Object.FindObjectOfType<PopupCouponSuccess>();
        Assert.Equal("Received 10000 Gold\nReceived 5000 Soul Stone\nReceived 100 Diamond\nReceived 500 Treasure Point\nReceived 1 Unique Box\n", success.LabelCouponReward.text);
        // The coupon row is flagged Used, and the user's saved record already holds the new gold
        // under its GoogleID.
        Assert.True(Row("Coupon", "CouponNum", "ABCD-EFGH-1234-5678")["Used"].BOOL);
        Assert.Equal(60000, JsonMapper.ToObject<UserHaveProperty>(Row("UserInfo", "GoogleID", "coupon-user")["UserHaveProperty"].S).UserGold);
        Host.Send("PopupCouponSuccess", "ClickBtnOK");
        PlayerLoop.Step();
        Assert.Null(Object.FindObjectOfType<PopupCouponSuccess>());

        // This time the same code is typed in its stored form and is refused as used; gold and the
        // Unique box count stay at what the first use gave.
        UseCoupon("ABCD-EFGH-1234-5678");
        Assert.Equal(Scene.Text("CouponFail2"), Scene.Notice());
        Assert.Equal(60000, user.UserHaveProperty.UserGold);
        Assert.Equal(1, user.UserHaveRewardBoxCnt.UniqueBoxCnt);
    }

    [Fact]
    public void UnknownOrEmptyCouponIsRefusedAndClosingClearsTheInput()
    {
        Scene.Start();
        Scene.User.UserDatas.GoogleID = "coupon-unknown";
        UseCoupon("zzzz-zzzz-zzzz-zzzz");
        Assert.Equal(Scene.Text("CouponFail"), Scene.Notice());
        // A refused code grants nothing, leaves gold at the starting 50000 and clears what was
        // typed.
        Assert.Equal(50000, Scene.User.UserHaveProperty.UserGold);
        Assert.Equal("", Host.Find("InputCouponNum").GetComponent<UIInput>().value);
        Assert.Equal(UserInfo.SERVERSTATE.DONE, Scene.User.ServerState);

        // Nothing typed: the server refuses the empty key, which is neither unknown nor used.
        UseCoupon("");
        Assert.Equal("Error", Scene.Notice());

        // Closing with text still typed empties the input and puts the InputCoupon prompt back on
        // the label.
        Host.Send("PopupCoupon", "SetActive", "True");
        Host.Type("InputCouponNum", "half typed");
        Host.Send("PopupCoupon", "ClosePopupCoupon");
        Assert.Equal("", Host.Find("InputCouponNum").GetComponent<UIInput>().value);
        Assert.Equal(Scene.Text("InputCoupon"), Host.Find("LabelCouponNum").GetComponent<UILabel>().text);
        Assert.False(Host.Find("PopupCoupon").activeSelf);
    }

    [Fact]
    public void SaveWritesTheRecordUnderTheGoogleIdOrShowsServerFail()
    {
        Scene.Start();
        UserInfo user = Scene.User;
        user.UserDatas.GoogleID = "save-user";
        user.UserHaveProperty.UserGold = 1234;
        user.UserHaveRewardBoxCnt.RareBoxCnt = 3;
        UserInfo.SERVERSTATE during = UserInfo.SERVERSTATE.NONE;
        // The success callback records ServerState at the moment it runs, and the test expects
        // SERVERTIME there, so the state is still marked busy while that callback runs.
        DB.Instance.AWSDDB.DdbSaveUserInfo(() => during = user.ServerState, () => Assert.Fail("save failed"), false);
        Assert.Equal(UserInfo.SERVERSTATE.SERVERTIME, during);

        Dictionary<string, AttributeValue> row = Row("UserInfo", "GoogleID", "save-user");
        // Each part of the user is stored as its own JSON string attribute and read back with
        // LitJson.
        Assert.Equal(1234, JsonMapper.ToObject<UserHaveProperty>(row["UserHaveProperty"].S).UserGold);
        Assert.Equal(3, JsonMapper.ToObject<UserHaveRewardBoxCnt>(row["UserHaveRewardBoxCnt"].S).RareBoxCnt);
        Assert.Equal(user.UserHaveMonsterList.MonsterList.Count, JsonMapper.ToObject<UserHaveMonsterList>(row["UserHaveMonsterList"].S).MonsterList.Count);
        Assert.Equal("save-user", JsonMapper.ToObject<UserDatas>(row["UserDatas"].S).GoogleID);

        // A record the server refuses (an empty key) goes to the default failure: a notice, state back to DONE.
        user.UserDatas.GoogleID = "";
        DB.Instance.AWSDDB.DdbSaveUserInfo(() => Assert.Fail("saved"), DB.Instance.AWSDDB.DDbDefaultFail, false);
        Assert.Equal(Scene.Text("ServerFail"), Scene.Notice());
        Assert.Equal(UserInfo.SERVERSTATE.DONE, user.ServerState);
    }

    [Fact]
    public void RankingListsSavedUsersMostProgressFirstAtMostTwelve()
    {
        Scene.Start();
        UserInfo user = Scene.User;
        // Scores are 1000000 plus i * 7 % 13. Because 7 and 13 share no factor, i = 1..13 yields
        // each of 0..12 once. The top twelve therefore run from 1000012 down to 1000001, and i =
        // 13, with 1000000, is left out.
        for (int i = 1; i <= 13; i++)
        {
            user.UserDatas.GoogleID = "ranker-" + i;
            user.UserGoogleName = "Ranker" + i;
            user.UserEndlessInfoData.ChallengeEndlessCode = 1000000 + (i * 7 % 13);
            DB.Instance.AWSDDB.DdbSaveUserInfo(DB.Instance.AWSDDB.DDbDefaultSuccess, () => Assert.Fail("save failed"), false);
        }

        Host.Send("PopupEndlessBattle", "SetActive", "True");
        Host.Send("PopupEndlessBattle", "ShowTopEndlessRanker");
        Transform grid = Host.Find("GridEndlessRanker").transform;
        // The list holds at most twelve rankers even though thirteen are saved.
        Assert.Equal(12, grid.childCount);
        for (int r = 0; r < 12; r++)
        {
            PvpRankerItem row = grid.GetChild(r).GetComponent<PvpRankerItem>();
            Assert.Equal((r + 1).ToString(), row.LabelRanking.text);
            Assert.Equal((1000012 - r).ToString(), row.LabelRankerScore.text);
        }
        // i * 7 % 13 == 12 for i = 11.
        Assert.Equal("Ranker11", grid.GetChild(0).GetComponent<PvpRankerItem>().LabelNickName.text);
        Assert.Equal(UserInfo.SERVERSTATE.DONE, user.ServerState);

        // Exiting clears the grid after a frame, empties the list behind it and hides the popup.
        Host.Send("PopupEndlessRankingObj", "ExitEndlessRankingList");
        PlayerLoop.Step();
        Assert.Equal(0, grid.childCount);
        Assert.Empty(Host.Find("PopupEndlessRankingObj").GetComponent<PopupEndlessRanking>().EndlessScrollList);
        Assert.False(Host.Find("PopupEndlessRankingObj").activeSelf);
    }
}
