/*
 * On click, opens the unit book detail popup for this icon's monster code and records the popup on
 * the user object; it does nothing when no popup object is assigned.
 */
using UnityEngine;

public class UnitBookIcon : MonoBehaviour 
{
	public UISprite UnitImg;
	public UILabel UnitName;
	public UILabel UnitCost;
	public UISprite SpriteCostBackImg;
	
	public int UnitMonsterCode;
	
	public GameObject BookHeroInfoObj;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void OnClick()
	{
		if(BookHeroInfoObj != null)
		{
			BookHeroInfoObj.SetActive(true);
			DB.Instance.USER.CurrentOpenPopupInPopupActiveFalse = BookHeroInfoObj;
			
			BookHeroInfoObj.GetComponent<BookHeroInfo>().SetBookHeroInfo(UnitMonsterCode);
		}
	}
}
