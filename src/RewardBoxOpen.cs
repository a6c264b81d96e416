/*
 * Holds the sprite of a reward box's open button.
 */
using UnityEngine;

public class RewardBoxOpen : MonoBehaviour
{
	public UISprite SpriteRewardOpenBtn;
}
