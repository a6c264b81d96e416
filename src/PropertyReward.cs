/*
 * Holds the sprite and labels that show one reward entry.
 */
using UnityEngine;

public class PropertyReward : MonoBehaviour
{
	public UISprite SpriteRewardType;
	public UILabel LabelReward;
	public UILabel LabelRewardType;
}
