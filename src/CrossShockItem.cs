/*
 * Holds UI references, an app key and a csCrossShock reference, with no behaviour of its own.
 */
using UnityEngine;

public class CrossShockItem : MonoBehaviour
{
	public UITexture TextureIcon;
	public UILabel LabelCName;
	public UILabel LabelCDesc;
	public string CrossShockAppKey;
	public csCrossShock MngCrossShock;
}
