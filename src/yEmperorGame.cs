using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rank-up card game. Each round both sides hold MaxCard cards: one side's special card is the
/// emperor, the other's the slave, the rest citizens. Both play a card at once; emperor beats
/// citizen, citizen beats slave, slave beats emperor, and two citizens tie so the round goes on
/// with the cards left. Winning MaxRound rounds ranks the unit up; losing a round ends the attempt.
/// </summary>
public class yEmperorGame : MonoBehaviour
{
    public enum CARD { CITIZEN, EMPEROR, SLAVE }

    public HaveMonster RankUpMonster;
    public GameObject WaveManager;

    public int MaxRound = 1;
    public int MaxCard = 3;

    public GameObject HeroParentObj;
    public GameObject ViewRankUpCard;
    public yEmperorMachine MyMachine;

    public UILabel LabelRound;
    public UILabel LabelHand;
    public UILabel LabelResult;

    public List<CARD> PlayerCards = new List<CARD>();
    public int CurrentRound = 0;
    public bool IsPlayerEmperor = true;
    public bool IsGameOver = false;

    void Start()
    {
        ResetGame();
    }

    public void ResetGame()
    {
        MyMachine.MaxRound = MaxRound;
        MyMachine.MaxCard = MaxCard;

        CurrentRound = 0;
        IsGameOver = false;
        LabelResult.text = string.Empty;

        // A continued game is for the rank just reached: the unit's card shows it.
        if (ViewRankUpCard != null)
        {
            ViewRankUpCard.GetComponent<ViewUnitIcon>().LabelRank.text = RankUpMonster.MonsterRank;
            ViewRankUpCard.GetComponent<ViewUnitIcon>().SpriteRank.spriteName = COMMON.RankImgName(RankUpMonster.MonsterRank);
        }

        NextRound();
    }

    // The player is the emperor in odd rounds and the slave in even ones.
    void NextRound()
    {
        CurrentRound++;
        IsPlayerEmperor = CurrentRound % 2 == 1;

        PlayerCards = yEmperorMachine.Deal(IsPlayerEmperor ? CARD.EMPEROR : CARD.SLAVE, MaxCard);
        MyMachine.DealHand(IsPlayerEmperor ? CARD.SLAVE : CARD.EMPEROR);

        ShowState();
    }

    /// <summary>
    /// The player plays the card at index of the hand; the machine plays one at the same time.
    /// </summary>
    public void PlayCard(int index)
    {
        if (IsGameOver == true || index < 0 || index >= PlayerCards.Count)
            return;

        CARD playerCard = PlayerCards[index];
        PlayerCards.RemoveAt(index);

        CARD machineCard = MyMachine.PlayCard();

        int result = Judge(playerCard, machineCard);
        string played = "You " + playerCard + " : " + machineCard + " Machine";

        if (result == 0)
        {
            LabelResult.text = played + "\nDRAW";
            ShowState();
        }
        else if (result > 0)
        {
            if (CurrentRound >= MaxRound)
            {
                IsGameOver = true;
                LabelResult.text = played + "\nWIN";
                ShowState();

                WaveManager.GetComponent<yWaveSettingMenu>().RankUpComplete(RankUpMonster);
            }
            else
            {
                LabelResult.text = played + "\nWIN ROUND " + CurrentRound;
                NextRound();
            }
        }
        else
        {
            IsGameOver = true;
            LabelResult.text = played + "\nLOSE";
            ShowState();
        }
    }

    /// <summary>
    /// 1 when a beats b, -1 when b beats a, 0 for two citizens.
    /// </summary>
    public static int Judge(CARD a, CARD b)
    {
        if (a == b)
            return 0;

        if ((a == CARD.EMPEROR && b == CARD.CITIZEN) || (a == CARD.CITIZEN && b == CARD.SLAVE) || (a == CARD.SLAVE && b == CARD.EMPEROR))
            return 1;

        return -1;
    }

    void ShowState()
    {
        LabelRound.text = "Round " + CurrentRound + " / " + MaxRound + "   Machine cards : " + MyMachine.Cards.Count;

        string hand = string.Empty;

        for (int i = 0; i < PlayerCards.Count; ++i)
            hand += i + ":" + PlayerCards[i] + " ";

        LabelHand.text = hand.Trim();
    }

    public void OnClose()
    {
        DB.Instance.USER.CurrentOpenPopupDestroyBack = null;
        DB.Instance.USER.PopupDestroyBackFunction = null;

        Destroy(gameObject);
    }
}
