using UnityEngine;

/// <summary>
/// Holds the label and sprite slots for a unit icon; no logic here.
/// </summary>
public class ViewUnitIcon : MonoBehaviour 
{	
	public UILabel LabelName;
	public UILabel LabelLv;
	public UILabel LabelRank;
	public UISprite SpriteRank;
	public UILabel LabelCost;
	public UISprite SpriteIcon;
	
	
	
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
