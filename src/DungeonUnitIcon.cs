/*
 * References to one unit icon's labels and sprites; PopupMissionEnemy fills them in.
 */
using UnityEngine;

public class DungeonUnitIcon : MonoBehaviour
{
	public UILabel MyLevelLabel;
	public UILabel MyCostLabel;
	public UISprite MyGrade;
	public UISprite MyIcon;
	public UILabel MyLabel;
}
