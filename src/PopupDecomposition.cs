using UnityEngine;

public class PopupDecomposition : MonoBehaviour
{
    public UILabel LabelName;
    public UILabel LabelDescript;
    public UILabel LabelSoulStoneNum;

    public System.Action YesFunc;
    public System.Action NoFunc;

    public void ClickYes()
    {
        if (YesFunc != null)
            YesFunc();

        Destroy(gameObject);
    }

    public void ClickNo()
    {
        if (NoFunc != null)
            NoFunc();

        Destroy(gameObject);
    }
}
