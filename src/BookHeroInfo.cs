/*
 * Fills a book panel for one unit code: the name's localization key, the grade sprite, the cost
 * and the icon sprite, all taken from the monster table.
 */
using UnityEngine;

public class BookHeroInfo : MonoBehaviour
{
	public UILabel LabelName;
	public UISprite SpriteGrade;
	public UILabel LabelCost;
	public UISprite SpriteIcon;

	public void SetBookHeroInfo(int code)
	{
		MonsterData TheData = jAssetBundleMng.MngMonsterData.Get(code);

		// The name goes in through the UILocalize key instead of the label text, so the
		// localization system supplies the text.
		LabelName.gameObject.GetComponent<UILocalize>().key = COMMON.UnitCodeToNameKey((UNITCODE)code);
		SpriteGrade.spriteName = "Cost_" + TheData.Grade;
		LabelCost.text = TheData.Cost.ToString();
		SpriteIcon.spriteName = TheData.MonsterImgName + "_icon";
	}
}
