using LitJson;
using UnityEngine;
using Xunit;

public class RankUpTests
{
    // The unit panel of an icon, then its rank-up button; the game that opened, or null.
    static yEmperorGame RankUp(string icon)
    {
        Host.Send(icon, "MenuClick");
        Host.Send("IconSubMenu", "OnInfo");
        Host.Send("WaveMenu", "RankUpSelectMonster");
        PlayerLoop.Step();
        return Object.FindObjectOfType<yEmperorGame>();
    }

    // Plays until the game ends, each card chosen to get `want` (1 win, -1 lose) against the machine's
    // next card; the seed fixes that card, as the machine draws with Random.Range(0, its card count).
    static void Play(yEmperorGame game, int want)
    {
        while (game.IsGameOver == false)
        {
            Random.InitState(5);
            yEmperorGame.CARD next = game.MyMachine.Cards[new System.Random(5).Next(0, game.MyMachine.Cards.Count)];
            int i = game.PlayerCards.FindIndex(c => yEmperorGame.Judge(c, next) == want);
            Host.Send("EmperorGame", "PlayCard", (i < 0 ? game.PlayerCards.IndexOf(next) : i).ToString());
        }
    }

    static string Rank(UserInfo user, string uniqueNum)
    {
        return user.UserHaveMonsterList.MonsterList.Find(m => m.MonsterUniqueNum == uniqueNum).MonsterRank;
    }

    [Fact]
    public void WonGameRaisesDToCChargesNormalPriceAndContinues()
    {
        Scene.Start();
        UserInfo user = Scene.User;
        user.UserDatas.GoogleID = "rankup-win";

        yEmperorGame game = RankUp("Socet0/Defender");
        Assert.Equal(19800, user.UserHaveProperty.UserSoulStone);
        Assert.Equal("19800", Scene.Wave.LabelSoulStone.text);
        Assert.Equal(3, game.PlayerCards.Count);

        Play(game, 1);
        Assert.Equal("C", Rank(user, "player-00011"));
        Assert.Equal("C", user.UserWaveDeckList.WaveDeckAll[0].WaveList[0].Monster.MonsterRank);
        Assert.Equal("C", user.UserWaveDeckList.WaveDeckAll[1].WaveList[0].Monster.MonsterRank);
        Assert.Equal("C", Scene.Wave.SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectIcon.MyRankLabel.text);
        UserHaveMonsterList saved = JsonMapper.ToObject<UserHaveMonsterList>(ServerTests.Row("UserInfo", "GoogleID", "rankup-win")["UserHaveMonsterList"].S);
        Assert.Equal("C", saved.MonsterList.Find(m => m.MonsterUniqueNum == "player-00011").MonsterRank);
        Assert.Equal(Scene.Text("Continue RankUp"), Object.FindObjectOfType<PopupCommonNotice2>().LabelDescript.text);

        // Continuing charges the C price and deals a C game (5 cards) showing the new rank.
        Host.Send("PopupCommonNotice2", "ClickYes");
        Assert.Equal(19400, user.UserHaveProperty.UserSoulStone);
        Assert.Equal(5, game.PlayerCards.Count);
        Assert.False(game.IsGameOver);
        Assert.Equal("C", game.ViewRankUpCard.GetComponent<ViewUnitIcon>().LabelRank.text);

        Host.Send("EmperorGame", "OnClose");
        PlayerLoop.Step();
        Assert.Null(Object.FindObjectOfType<yEmperorGame>());
        Assert.Null(user.PopupDestroyBackFunction);
    }

    [Fact]
    public void LostRoundLeavesTheRankAndEndsTheGame()
    {
        Scene.Start();
        UserInfo user = Scene.User;
        yEmperorGame game = RankUp("Socet0/Defender");

        Play(game, -1);
        Assert.EndsWith("LOSE", game.LabelResult.text);
        Assert.Equal("D", Rank(user, "player-00011"));
        Assert.Equal("D", user.UserWaveDeckList.WaveDeckAll[1].WaveList[0].Monster.MonsterRank);
        Assert.Null(Object.FindObjectOfType<PopupCommonNotice2>());
        Assert.Equal(19800, user.UserHaveProperty.UserSoulStone);

        int left = game.PlayerCards.Count;
        Host.Send("EmperorGame", "PlayCard", "0");
        Assert.Equal(left, game.PlayerCards.Count);
    }

    [Fact]
    public void ContinueQuestionStopsAtSSSAndWhenStonesRunShort()
    {
        Scene.Start();
        UserInfo user = Scene.User;

        // 300 stones: D costs 200, so after the win the next try (400) cannot be paid.
        user.UserHaveProperty.UserSoulStone = 300;
        Play(RankUp("Socet0/Defender"), 1);
        Assert.Equal(string.Format(Scene.Text("Less Soulstone"), 400), Scene.Notice());
        Assert.Equal(UserInfo.SERVERSTATE.DONE, user.ServerState);
        Host.Send("EmperorGame/PopupCommonNotice", "ClickOk");
        PlayerLoop.Step();
        Assert.Null(Object.FindObjectOfType<yEmperorGame>());

        // SS (Normal, 5000 stones, seven rounds) won reaches SSS: NoRatings instead of the question.
        user.UserHaveProperty.UserSoulStone = 20000;
        Host.Find("UnitInventoryGrid/Defender").GetComponent<yUnitIcon>().HaveMonsterData.MonsterRank = "SS";
        yEmperorGame game = RankUp("UnitInventoryGrid/Defender");
        Assert.Equal(7, game.MaxRound);
        Play(game, 1);
        Assert.Equal("SSS", Rank(user, "player-000110"));
        Assert.Equal(15000, user.UserHaveProperty.UserSoulStone);
        Assert.Equal(Scene.Text("NoRatings"), Scene.Notice());
        Assert.Null(Object.FindObjectOfType<PopupCommonNotice2>());
        Host.Send("EmperorGame/PopupCommonNotice", "ClickOk");
        PlayerLoop.Step();

        // An SSS unit's rank-up opens no game and charges nothing.
        Assert.Null(RankUp("UnitInventoryGrid/Defender"));
        Assert.Equal(Scene.Text("NoRatings"), Scene.Notice());
        Assert.Equal(15000, user.UserHaveProperty.UserSoulStone);
    }
}
