/*
 * Holds a top menu's panel and its sprite and label.
 */
using UnityEngine;

public class yTopmenuPostion : MonoBehaviour
{
    public yTopmenuPanel MyPanel;
    public UISprite SpriteSAT;
    public UILabel LabelSAT;
}
