/*
 * Holds the icon, grade and cost widgets of a reward unit.
 */
using UnityEngine;

public class RewardUnitIcon : MonoBehaviour
{
	public UISprite MyIcon;
	public UISprite MyGrade;
	public UILabel MyCostLabel;
}
