/*
 * Holds a reward box count and the label that shows it.
 */
using UnityEngine;

public class RewardBoxIcon : MonoBehaviour
{
	public UILabel LabelRewardBoxCnt;
	public int RewardBoxCnt;
}
