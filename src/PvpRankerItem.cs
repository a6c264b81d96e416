/*
 * Holds the rank, nickname and score labels for one PvP ranking row.
 */
using UnityEngine;

public class PvpRankerItem : MonoBehaviour
{
	public UILabel LabelRanking;
	public UILabel LabelNickName;
	public UILabel LabelRankerScore;
}
