/*
 * Holds the reward box buttons of the reward box menu.
 */
using UnityEngine;

public class RewardBoxSettingMenu : MonoBehaviour
{
	public GameObject[] RewardBoxBtn;
}
