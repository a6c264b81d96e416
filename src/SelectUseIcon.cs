/*
 * Holds the widgets SelectUseMonster fills: rank, level, stats and upgrade costs.
 */
using UnityEngine;

public class SelectUseIcon : MonoBehaviour
{
    public UILabel MyRankLabel;
    public UISprite MyRankSprite;
    public UILabel MyLevelLabel;
    public UILabel LabelHP;
    public UILabel LabelAP;
    public UILabel LabelSP;
    public UILabel LabelMoveSpeed;
    public UILabel LabelUpGold;
    public UILabel LabelUpSoulStone;
}
