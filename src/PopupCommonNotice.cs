/*
 * One-button notice: ClickOk runs DoneFunc when it is set, then destroys the popup's object.
 */
using UnityEngine;

public class PopupCommonNotice : MonoBehaviour
{
    public UILabel LabelName;
    public UILabel LabelDescript;

    public System.Action DoneFunc;

    public void ClickOk()
    {
        if (DoneFunc != null)
            DoneFunc();

        Destroy(gameObject);
    }
}
