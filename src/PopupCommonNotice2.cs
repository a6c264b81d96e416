/*
 * Yes/no popup: each button runs its callback when that callback is set and then destroys the
 * popup's object, so each click can close it only once.
 */
using UnityEngine;

public class PopupCommonNotice2 : MonoBehaviour
{
    public UILabel LabelName;
    public UILabel LabelDescript;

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
