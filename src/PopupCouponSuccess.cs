using UnityEngine;

/// <summary>
/// Result popup spawned by PopupCoupon after a successful save.
/// </summary>
public class PopupCouponSuccess : MonoBehaviour
{
    public UILabel LabelCouponReward;

    // Use this for initialization
    private void Start()
    {
        // It registers itself as the current open popup on the user.
        DB.Instance.USER.CurrentOpenPopupDestroy = this.gameObject;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void ClickBtnOK()
    {
        Destroy(this.gameObject);
    }
}
